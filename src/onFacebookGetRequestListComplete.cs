/*
 * Declares a void callback that takes a SelvaNexError and a LitJson JsonData.
 */
using LitJson;

public delegate void onFacebookGetRequestListComplete(SelvaNexError error, JsonData data);
