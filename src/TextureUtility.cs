/*
 * Static Texture2D helpers: fit a capture size to the screen, overlay a logo at an anchor with
 * adjustable strength, make solid-color textures and copies, and rescale bilinearly. Every new
 * texture comes from CreateTexture, which defaults to RGB24 without mipmaps, and has Apply called
 * after its pixels are written. The pixel-array index helper is row-major (y * width + x), and the
 * logo overlay maps each logo pixel through GetIndex before blending it.
 */
using UnityEngine;

/// <summary>
/// 贴图工具类合集
/// </summary>
public class TextureUtility : MonoBehaviour
{
    /// <summary>
    /// 获取贴合屏幕尺寸的缩放大小
    /// </summary>
    public static Vector2 GetFitScreenshotSize(Vector2 initSize)
    {
        Vector2 targetSize = new Vector2(Screen.width, Screen.height);
        float maxInitSize = Mathf.Max(initSize.x, initSize.y);
        float maxScreenSize = Mathf.Max(targetSize.x, targetSize.y);

        // Only a screen larger than the image is scaled down, by a ratio floored to 0.05 steps.
        // Example: image 1000x800 on a 1920x1080 screen gives 1000/1920 = 0.52, then 0.5, so
        // 960x540.
        if (maxScreenSize > maxInitSize)
        {
            float ratio = (int)(maxInitSize / maxScreenSize / 0.05f) * 0.05f;
            targetSize *= ratio;
        }

        // Both sides are floored to multiples of 8; in the example, 540 becomes 536.
        targetSize.x = (int)(targetSize.x / 8) * 8;
        targetSize.y = (int)(targetSize.y / 8) * 8;
        Debug.Log(string.Format("Screen Size ({0}, {1}), Target Size ({2}, {3})", Screen.width, Screen.height, (int)targetSize.x, (int)targetSize.y));
        return targetSize;
    }

    /// <summary>
    /// 合并贴图
    /// </summary>
    public static Texture2D CombineTexture(Texture2D source, Texture2D logoTexture, TextAnchor logoAnchor, float logoAlpha = 1)
    {
        // A null logo returns the same source object, not a copy.
        if (logoTexture == null)
            return source;

        Texture2D combineTexture = CreateTexture(source.width, source.height, source.format);
        // Starts from the full source pixel array, so pixels outside the logo area pass through
        // unchanged. The logo must fit inside the source for the mapped indices to stay in range.
        Color[] sourceColors = source.GetPixels();
        Color[] logoColors = logoTexture.GetPixels();

        int tX = 0;
        int tY = 0;
        for (int x = 0; x < logoTexture.width; x++)
        {
            for (int y = 0; y < logoTexture.height; y++)
            {
                GetIndex(ref logoAnchor, ref logoTexture, ref source, ref x, ref y, out tX, out tY);
                var sourcePixel = source.GetPixel(tX, tY);
                var logoPixel = logoColors[LengthIndex(logoTexture.width, logoTexture.height, x , y )];

                // Example of the row-major index: (3, 2) in a 256-wide texture is 2 * 256 + 3 =
                // 515.
                sourceColors[LengthIndex(source.width, source.height, tX, tY)] = (CaculateCombineColor(sourcePixel, logoPixel, logoAlpha));
            }
        }

        combineTexture.SetPixels(sourceColors);
        combineTexture.Apply();
        return combineTexture;
    }

    /// <summary>
    /// 创建一个颜色的纯色贴图
    /// </summary>
    public static Texture2D CreateColorTexture(Color targetColor,Vector2 size)
    {
        int width = (int)size.x;
        int height = (int)size.y;

        return CreateColorTexture(ref targetColor, width, height);
    }

    /// <summary>
    /// The ref parameter only avoids copying the Color struct; the color is not modified.
    /// </summary>
    public static Texture2D CreateColorTexture(ref Color targetColor, int width, int height)
    {
        Texture2D texture = CreateTexture(width, height);

        // Fills a width * height array with the color and writes it in one SetPixels call.
        Color[] colors = new Color[width * height];
        for (int i = 0; i < colors.Length; i++)
        {
            colors[i] = targetColor;
        }
        texture.SetPixels(colors);
        texture.Apply();

        return texture;
    }

    /// <summary>
    /// 创建贴图对象
    /// </summary>
    public static Texture2D CreateTexture(int width, int height, TextureFormat format = TextureFormat.RGB24, bool mipmap = false)
    {
        return new Texture2D(width, height, format, mipmap);
    }

    /// <summary>
    /// 复制贴图
    /// </summary>
    public static Texture2D InstanceTexture(Texture2D source)
    {
        Texture2D instance = CreateTexture(source.width, source.height, source.format);
        // Copies through GetPixels, so the source must be CPU-readable; the copy has the same size
        // and format.
        instance.SetPixels(source.GetPixels());
        instance.Apply();
        return instance;
    }

    /// <summary>
    /// 缩放贴图
    /// </summary>
    public static Texture2D ScaleTexture(Texture2D source, Vector2 targetSize)
    {
        int width = (int)targetSize.x;
        int height = (int)targetSize.y;
        return ScaleTexture(source, width, height);
    }

    /// <summary>
    /// 缩放贴图
    /// </summary>
    public static Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
    {
        Texture2D result = CreateTexture(targetWidth, targetHeight, source.format);
        for (int i = 0; i < result.height; i++)
        {
            for (int j = 0; j < result.width; j++)
            {
                // Samples at j / width and i / height, so with a width of 4 the samples fall at 0,
                // 0.25, 0.5 and 0.75, never 1.
                Color newColor = source.GetPixelBilinear((float)j / result.width, (float)i / result.height);
                result.SetPixel(j, i, newColor);
            }
        }
        result.Apply();
        return result;
    }

    #region 混合逻辑及其配套函数

    private static int LengthIndex(int width, int height, int x, int y) {
        return (y * width + x);
    }

    /// <summary>
    /// 获取小图的坐标换算到大图的坐标
    /// </summary>
    private static void GetIndex(ref TextAnchor anchor,ref Texture2D small, ref Texture2D big, ref int smallX, ref int smallY, out int bigX, out int bigY)
    {
        if (anchor == TextAnchor.LowerLeft || anchor == TextAnchor.MiddleLeft || anchor == TextAnchor.UpperLeft)
        {
            bigX = smallX;
        }
        else if(anchor == TextAnchor.LowerCenter || anchor == TextAnchor.MiddleCenter || anchor == TextAnchor.UpperCenter)
        {
            bigX = (big.width - small.width) / 2 + smallX;
        }
        else
        {
            bigX = (big.width - small.width) + smallX;
        }

        if (anchor == TextAnchor.UpperCenter || anchor == TextAnchor.UpperLeft || anchor == TextAnchor.UpperRight)
        {
            bigY = (big.height - small.height) + smallY;
        }
        else if (anchor == TextAnchor.MiddleLeft || anchor == TextAnchor.MiddleCenter || anchor == TextAnchor.MiddleRight)
        {
            bigY = (big.height - small.height) / 2 + smallY;
        }
        else
        {
            bigY = smallY;
        }
    }

    /// <summary>
    /// 混合透明度
    /// </summary>
    private static float CaculateCombineAlpha(float alpha1, float alpha2)
    {
        // Standard over-composited alpha: 0.5 over 0.5 gives 0.75.
        return alpha1 + alpha2 - alpha1 * alpha2;
    }

    /// <summary>
    /// 混合颜色通道
    /// </summary>
    private static float CaculateCombineRGB(float rgb1, float alpha1, float rgb2, float alpha2)
    {
        // Linear blend toward the logo channel by the logo alpha; for example, 0.2 and 1.0 at
        // alpha 0.5 give 0.6.
        return rgb1 * (1 - alpha2) + rgb2 * alpha2;
    }

    /// <summary>
    /// 混合颜色
    /// </summary>
    private static Color CaculateCombineColor(Color sourceColor,Color additionColor,float additionStrength)
    {
        // logoAlpha scales each logo pixel's alpha (0.8 at strength 0.5 becomes 0.4). The source
        // pixel's alpha is returned unchanged.
        additionColor.a *= additionStrength;
        sourceColor.r = CaculateCombineRGB(sourceColor.r, sourceColor.a, additionColor.r, additionColor.a);
        sourceColor.g = CaculateCombineRGB(sourceColor.g, sourceColor.a, additionColor.g, additionColor.a);
        sourceColor.b = CaculateCombineRGB(sourceColor.b, sourceColor.a, additionColor.b, additionColor.a);
        return sourceColor;
    }

    #endregion
}
