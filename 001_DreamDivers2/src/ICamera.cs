    /// <summary>
    /// Supplies the CameraInfo, such as the Viewport Draw4 uses, for a GamePlayState.
    /// </summary>
    public interface ICamera
    {
        CameraInfo getCameraInfo(GamePlayState gpState);
    }
