// Stand-in for the "Reporter" in-game log viewer plug-in: a plain component whose OnGUIDraw (called by
// ReporterGUI.OnGUI) draws nothing and counts the draws.
using UnityEngine;

public class Reporter : MonoBehaviour
{
    /// <summary>How many times the viewer was asked to draw.</summary>
    public int drawCount;

    public void OnGUIDraw()
    {
        drawCount++;
    }
}
