/*
 * Plays an array of textures as a flip-book: while playing is set, Update turns the elapsed time
 * into a frame index at fps and exposes that frame in currentTexture for other code to draw.
 */
using System;

[System.Serializable]
public class movie : UnityEngine.MonoBehaviour
{
    public UnityEngine.Texture2D[] frames;
    public bool playing;
    public int currentFrame;
    public UnityEngine.Texture currentTexture;
    public float currentTime;
    public int fps;
    public bool repeat;
    public string movieName;
    public movie()
    {
    }
    public virtual void Update()
    {
        if (this.playing)
        {
            this.currentTime = this.currentTime + UnityEngine.Time.deltaTime;
            // For example, with fps 10 and 12 frames, at 0.35 s frame 3 is shown; once time times
            // fps reaches 12, playback resets to frame 0 and stops, or starts again if repeat is
            // set.
            if (this.currentTime * this.fps < this.frames.Length)
            {
                this.currentFrame = (int)(this.currentTime * this.fps);
                this.currentTexture = this.frames[this.currentFrame];
            }
            else
            {
                this.playing = false;
                this.currentFrame = 0;
                this.currentTexture = this.frames[0];
                this.currentTime = 0;
                if (this.repeat)
                    this.playing = true;
            }
        }
    }
    public virtual void Main()
    {
    }
}
