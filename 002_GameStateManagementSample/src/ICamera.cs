/// <summary>
/// Gives what a camera shows now.
/// </summary>
public interface ICamera
{
    CameraInfo getCameraInfo();
}
