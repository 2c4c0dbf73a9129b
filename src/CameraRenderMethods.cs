/*
 * Captures the screen into a new Texture2D in one of two ways: by reading pixels straight from the
 * active render target, or by rendering the main camera into a temporary RenderTexture and reading
 * from that. The render-to-texture versions point the camera and RenderTexture.active at the
 * temporary texture, render, read, then reset both to null and destroy it. The coroutine versions
 * wait for the end of the frame before reading so the frame is fully drawn.
 */
using System.Collections;
using UnityEngine;
public class CameraRenderMethods
{
    /// <summary>
    /// Reads whatever render target is active when called, at full screen size; it does not wait
    /// for the frame to finish, so the caller decides when in the frame it runs.
    /// </summary>
    public static Texture2D ScreenShotReadPixel()
    {
        // 빈 Texture를 만듭니다.
        Texture2D _Texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

        // 전체 화면을 Texture에 읽어들입니다.
        _Texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);

        return _Texture;
    }

    IEnumerator ScreenShotReadPixelCoroutine()
    {
        int _height = Screen.height;
        // Capture width is 1.4 times the screen height, truncated to int; for example, a
        // 1080-pixel-high screen gives 1512 by 1080.
        int _width = (int)(_height * 1.4f);

        // Reading after WaitForEndOfFrame means ReadPixels sees the finished frame rather than a
        // partly drawn one.
        yield return new WaitForEndOfFrame();

        // 빈 Texture를 만듭니다.
        Texture2D _Texture = new Texture2D(_width, _height, TextureFormat.RGB24, false);

        // 전체 화면을 Texture에 읽어들입니다.
        _Texture.ReadPixels(new Rect(0, 0, _width, _height), 0, 0);
    }

    public static Texture2D ScreenShotRenderToTex()
    {
        int _height = Screen.height;
        // Same 1.4 aspect as the coroutine: width is height times 1.4, truncated.
        int _width = (int)(_height * 1.4f);

        // Create RenderTexture
        RenderTexture _RenderTex = new RenderTexture(_width, _height, 24);

        // Create Texture
        Texture2D _Texture = new Texture2D(_width, _height, TextureFormat.RGB24, false);

        // Target Texture
        Camera.main.targetTexture = _RenderTex;
        // Render draws the camera into _RenderTex right away instead of waiting for the normal
        // frame render.
        Camera.main.Render();

        // Cur Active
        RenderTexture.active = _RenderTex;

        // Create Screen Shot
        _Texture.ReadPixels(new Rect(0, 0, _width, _height), 0, 0);

        // Resetting the target and the active texture sends rendering back to the screen before
        // the temporary RenderTexture is destroyed; the returned Texture2D belongs to the caller.
        Camera.main.targetTexture = null;
        RenderTexture.active = null;
        Object.Destroy(_RenderTex);

        return _Texture;
    }

    IEnumerator ScreenShotRenderToTexCoroutine()
    {
        int _height = Screen.height;
        int _width = (int)(_height * 1.4f);

        // Waits for the end of the frame before rendering and reading.
        yield return new WaitForEndOfFrame();

        // Create RenderTexture
        RenderTexture _RenderTex = new RenderTexture(_width, _height, 24);

        // Create Texture
        Texture2D _Texture = new Texture2D(_width, _height, TextureFormat.RGB24, false);

        // Target Texture
        Camera.main.targetTexture = _RenderTex;
        Camera.main.Render();

        // Cur Active
        RenderTexture.active = _RenderTex;

        // Create Screen Shot
        _Texture.ReadPixels(new Rect(0, 0, _width, _height), 0, 0);

        Camera.main.targetTexture = null;
        RenderTexture.active = null;
        Object.Destroy(_RenderTex);
    }
}
