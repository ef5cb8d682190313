/// <summary>
/// What a Ferr2D_Animation does past its last frame: start over, or hold the last frame.
/// </summary>
public enum Ferr2D_LoopMode
{
    Loop,
    Once
}
