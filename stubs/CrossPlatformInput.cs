// Stand-in for the Standard Assets cross-platform input: reads the engine's input axes.
public static class CrossPlatformInput
{
    public static float GetAxis(string name)
    {
        return UnityEngine.Input.GetAxis(name);
    }
}
