/// <summary>
/// The valve's structure view.
/// </summary>
public class Structure : DeviceRunSubWindow
{
}
