/*
 * Tests CommonUIManager's frame showing, going back and hiding, and the queue of MessageBox boxes,
 * on the UI root that EngineHost loads from src/Resources. The constructor runs before each test
 * and resets the engine and the manager's shared state, so that every test starts with all frames
 * hidden and nothing queued. Tests act the way a player does, through ShowUI and taps on buttons
 * with UICamera.Tap, and check each frame's bActive flag and its GameObject's active state. The
 * "Engine" collection makes these tests run one at a time with the other engine tests.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The UI core on the UI root of src/Resources: CommonUIManager showing frames and going back,
/// HideAll and the main frame, and a message box answering its OK button.
/// </summary>
[Collection("Engine")]
public class UITests
{
    /// <summary>
    /// The manager is a singleton, so frames that an earlier test showed are still shown until the
    /// constructor hides them.
    /// </summary>
    CommonUIManager cm;

    public UITests()
    {
        EngineHost.Reset();
        string dir = System.AppContext.BaseDirectory;
        // Walks up from the test output directory until some parent holds src/Resources.
        while (dir != null && !Directory.Exists(Path.Combine(dir, "src", "Resources")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        EngineHost.ResourcesPath = Path.Combine(dir, "src", "Resources");
        // Clears the scene load and touch flags an earlier test may have left set, as
        // Town.NewProcess does.
        GameSceneManager.s_LoadScene = false;
        UICamera.CanTouch = true;
        MessageBox.ClearAll();
        UIManager.Instance.Enable = true;
        cm = CommonUIManager.Instance;
        // Passing true hides the main frame as well, and clearing GoBackFrame means Return only
        // brings back what a test queued.
        cm.HideAll(true);
        cm.GoBackFrame.Clear();
    }

    [Fact]
    public void ShowFrameThenReturnShowsTheFrameBefore()
    {
        cm.ShowUI(ID_FRAME.ID_RESOURCE_LOADING_FRAME);
        IFrame loading = cm.GetFrame(ID_FRAME.ID_RESOURCE_LOADING_FRAME);
        Assert.True(loading.bActive && loading.gameObject.activeSelf);

        // Another function frame takes its place; the one before is queued to come back.
        cm.GoBackFrame.Enqueue(ID_FRAME.ID_RESOURCE_LOADING_FRAME);
        cm.ShowUI(ID_FRAME.ID_USER_AUTHOR_FRAME);
        IFrame author = cm.GetFrame(ID_FRAME.ID_USER_AUTHOR_FRAME);
        Assert.True(author.bActive);
        Assert.False(loading.bActive);
        Assert.False(loading.gameObject.activeSelf);

        // Return closes the author frame and brings back the frame queued before it, which empties
        // the queue.
        UICamera.Tap(cm.btn_Return.gameObject);
        Assert.False(author.bActive);
        Assert.True(loading.bActive);
        Assert.Empty(cm.GoBackFrame);
    }

    [Fact]
    public void SecondShowOfAnOpenFrameKeepsItOpenAndActivatesOnce()
    {
        int activations = 0;
        int callbacks = 0;
        // Counts only the loading frame's activations, and the handler is taken off again so it
        // does not outlive the test.
        GlobalTools.UIACtiveDelegate count = delegate(int id) { if (id == (int)ID_FRAME.ID_RESOURCE_LOADING_FRAME) activations++; };
        GlobalTools.Instance.OnUIActive += count;
        cm.ShowUI(ID_FRAME.ID_RESOURCE_LOADING_FRAME, delegate() { callbacks++; });
        cm.ShowUI(ID_FRAME.ID_RESOURCE_LOADING_FRAME, delegate() { callbacks++; });
        GlobalTools.Instance.OnUIActive -= count;
        Assert.True(cm.GetFrame(ID_FRAME.ID_RESOURCE_LOADING_FRAME).bActive);
        // The second ShowUI of an open frame fires no new activation but still runs its callback,
        // so the counts end at 1 and 2.
        Assert.Equal(1, activations);
        Assert.Equal(2, callbacks);
    }

    [Fact]
    public void HideAllKeepsTheMainFrameUnlessAsked()
    {
        // An inactive object named as the town's main frame is placed under the manager, so that
        // LoadUI picks it up as MainFrame.
        GameObject go = new GameObject("ID_REALLY_CITY_MAIN_FRAME");
        go.SetActive(false);
        go.AddComponent<IFrame>();
        go.transform.parent = cm.transform;
        cm.LoadUI();
        cm.MainFrameEnable = true;
        IFrame main = cm.MainFrame;
        Assert.NotNull(main);
        Assert.True(main.bActive);

        cm.ShowUI(ID_FRAME.ID_USER_AUTHOR_FRAME);
        cm.ShowUI(ID_FRAME.ID_ANOUNCEMENT_FRAME);
        Assert.True(cm.IsAttachFrameActive);

        // With no argument, HideAll leaves the main frame shown.
        cm.HideAll();
        Assert.True(main.bActive);
        Assert.False(cm.GetFrame(ID_FRAME.ID_USER_AUTHOR_FRAME).bActive);
        // The announcement is a window: it closes through HideTop, not HideAll.
        Assert.True(cm.GetFrame(ID_FRAME.ID_ANOUNCEMENT_FRAME).bActive);
        cm.HideTop();
        Assert.False(cm.GetFrame(ID_FRAME.ID_ANOUNCEMENT_FRAME).bActive);
        Assert.False(cm.IsAttachFrameActive);

        cm.HideAll(true);
        Assert.False(main.bActive);
    }

    [Fact]
    public void MessageBoxShowsItsTextAndOkRunsTheCallback()
    {
        object[] got = null;
        bool cancelled = false;
        // The 7 given as the box's arguments comes back to the OK callback.
        MessageBox.Show("tip", "LoginTimeOut", null, new object[] { 7 },
            delegate(object[] args) { got = args; }, delegate(object[] args) { cancelled = true; });

        MessageBoxFrame box = MessageBoxFrame.Instance;
        Assert.True(box.gameObject.activeInHierarchy);
        Assert.Equal("LoginTimeOut", box.loc_Text.GetComponent<UILabel>().text);
        Assert.True(box.btn_Ok.gameObject.activeSelf);
        Assert.True(box.btn_Cancel.gameObject.activeSelf);

        // A box shown meanwhile waits for the first to be answered.
        MessageBox.Show("tip", "NoAcount", null, null, null, null, true, MessageBox.MESSAGE_BOX_TYPE.OK);
        Assert.Equal("LoginTimeOut", box.loc_Text.GetComponent<UILabel>().text);

        UICamera.Tap(box.btn_Ok.gameObject);
        Assert.NotNull(got);
        Assert.Equal(7, got[0]);
        Assert.False(cancelled);
        // Answering the first box brings up the waiting one, and since it is an OK-only box, its
        // cancel button stays hidden.
        Assert.Equal("NoAcount", box.loc_Text.GetComponent<UILabel>().text);
        Assert.False(box.btn_Cancel.gameObject.activeSelf);

        UICamera.Tap(box.btn_Ok.gameObject);
        Assert.False(box.gameObject.activeSelf);
    }
}
