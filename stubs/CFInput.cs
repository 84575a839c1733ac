// Stand-in for the touch-input SDK's CFInput: the on-screen sticks' axes. With no touch screen
// here, it reads the axes the host sets on the stand-in Input.
using UnityEngine;

public static class CFInput
{
    public static float GetAxis(string axisName) => Input.GetAxis(axisName);
}
