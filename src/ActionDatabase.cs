using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Role actions by ActionID, read from the ActionDatabase XML entry of the config data (a list of
/// ActionBase elements).
/// </summary>
public class ActionDatabase
{
    Dictionary<int, ActionBase> m_Actions = new Dictionary<int, ActionBase>();

    public void Init()
    {
        ResourceLoadingManager.RequestCallBack("ActionDatabase", OnLoaded);
    }

    void OnLoaded(string szName, string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(List<ActionBase>));
        List<ActionBase> actions = (List<ActionBase>)serializer.Deserialize(new StringReader(text));
        m_Actions.Clear();
        foreach (ActionBase action in actions)
        {
            m_Actions[action.ActionID] = action;
        }
    }

    /// <summary>
    /// Null when no action has that id.
    /// </summary>
    public ActionBase FindActionByID(int nID)
    {
        ActionBase action;
        m_Actions.TryGetValue(nID, out action);
        return action;
    }
}
