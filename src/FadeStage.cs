/// <summary>
/// Lists the four stages of a fade: going to black, going to transparent, waiting, or stopped.
/// </summary>
public enum FadeStage
{
    GoingToBlack,
    GoingToTransparent,
    Waiting,
    Stopped
}
