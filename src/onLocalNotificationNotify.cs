/*
 * Declares a void callback that receives a LitJson JsonData named callbackArray.
 */
using LitJson;

public delegate void onLocalNotificationNotify(JsonData callbackArray);
