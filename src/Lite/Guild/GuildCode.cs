/*
 * Declares an empty GuildCode class with no members in the Lite.Guild namespace.
 */
using UnityEngine;

namespace Lite.Guild
{
    public class GuildCode {
    	
    }
}
