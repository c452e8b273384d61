using UnityEngine;

/// <summary>
/// Builds the main scene as Unity would load it, then runs the player at the console.
/// </summary>
public static class Program
{
    /// <summary>
    /// Canvas with its child NormalRoot; on Canvas an AudioSource, then AudioManager, then UIManager.
    /// </summary>
    public static GameObject BuildScene()
    {
        GameObject canvas = new GameObject("Canvas");
        new GameObject("NormalRoot").transform.SetParent(canvas.transform);
        canvas.AddComponent<AudioSource>();
        canvas.AddComponent<AudioManager>();
        canvas.AddComponent<UIManager>();
        return canvas;
    }

    public static void Main()
    {
        BuildScene();
        Player.Run();
    }
}
