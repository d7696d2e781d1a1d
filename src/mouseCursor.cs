/*
 * Draws a texture as a software cursor while the system cursor is hidden, recomputing its
 * rectangle each frame from the mouse position.
 */
using System;

[System.Serializable]
public class mouseCursor : UnityEngine.MonoBehaviour
{
    public UnityEngine.Texture2D cursorTex;
    public UnityEngine.Rect cursorRect;
    public mouseCursor()
    {
    }
    public virtual void Update()
    {
        // Input.mousePosition counts y from the bottom while GUI rectangles count from the top, so
        // y is flipped with Screen.height; the 2-pixel shift places the 40 by 60 image next to the
        // pointer.
        if (!UnityEngine.Screen.showCursor)
            this.cursorRect = new UnityEngine.Rect(UnityEngine.Input.mousePosition.x - 2, UnityEngine.Screen.height - UnityEngine.Input.mousePosition.y - 2, 40, 60);
    }
    public virtual void OnGUI()
    {
        if (!UnityEngine.Screen.showCursor)
        {
            UnityEngine.GUI.depth = -1;
            UnityEngine.GUI.DrawTexture(this.cursorRect, this.cursorTex);
        }
    }
    public virtual void Main()
    {
    }
}
