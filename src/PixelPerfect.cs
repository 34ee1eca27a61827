/// <summary>
/// Pixel-perfect camera settings: how the image is fitted and how the zoom is chosen.
/// </summary>
public enum PixelPerfectFitType
{
    Retro = 0,
    Smooth = 1,
}

public enum PixelPerfectZoomMode
{
    ConstantZoom = 0,
    TargetHeight = 1,
}
