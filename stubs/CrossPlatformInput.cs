// Replacement for the Standard Assets' cross-platform input: mainGamebutton only names the namespace.
namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager { }
}
