using UnityEngine;

/// <summary>
/// Frame for ID_RESOURCE_LOADING_FRAME: the progress bar of the config download and unpacking,
/// fed by ResourceLoadingManager.OnProgress.
/// </summary>
public class ResourceLoadingFrame : IFrame
{
    public UISlider sl_Progress;
    public UILabel lb_Progress;

    public override void OnLoad()
    {
        base.OnLoad();
        ResourceLoadingManager.OnProgress += OnProgress;
    }

    void OnDestroy()
    {
        ResourceLoadingManager.OnProgress -= OnProgress;
    }

    void OnProgress(float progress)
    {
        sl_Progress.sliderValue = progress;
        lb_Progress.text = ((int)(progress * 100)).ToString() + "%";
    }
}
