/*
 * An empty class, so two instances are equal only when they are the same object.
 */
namespace Caltabex.Tray
{
    public class PortSettings
    {
    }
}
