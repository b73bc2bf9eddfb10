/*
 * Internal enum of five cases, InArray through Value, numbered 0 to 4 in order.
 */
using UnityEngine;

internal enum Condition
{
    InArray,
    InObject,
    NotAProperty,
    Property,
    Value,
}
