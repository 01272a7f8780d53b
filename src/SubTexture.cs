/*
 * Describes one atlas region, keeping the raw pixel values from the XML alongside texture-space
 * coordinates derived from them.
 */
using UnityEngine;

public class SubTexture
{
    string s_name;

    float f_x,
    f_y,
    f_height,
    f_width;

    float f_xPixel,
    f_yPixel,
    f_heightPixel,
    f_widthPixel;

    float f_textureSize;

    Rect r_rect;

    Rect r_rectPixel;

    /// <summary>
    /// Divides by textureSizeHD when isHD is true and by half of it otherwise, then flips y so it
    /// counts from the bottom edge and negates height so the rect extends downward from that
    /// flipped top. For example, size 2048 with isHD true turns x 512, y 256, width 128, height 64
    /// into 0.25, 0.875, 0.0625, -0.03125; with isHD false the divisor is 1024, giving 0.5, 0.75,
    /// 0.125, -0.0625. A zero size yields infinite or NaN values.
    /// </summary>
    public SubTexture(string name, float x, float y, float width, float height, float textureSizeHD, bool isHD)
    {
        s_name = name;

        f_x = x;
        f_y = y;
        f_height = height;
        f_width = width;

        f_xPixel = x;
        f_yPixel = y;
        f_heightPixel = height;
        f_widthPixel = width;

        f_textureSize = textureSizeHD;

        if (isHD)
        {
            f_x = f_x / f_textureSize;
            f_y = 1f - (f_y / f_textureSize);
            f_height = -(f_height / f_textureSize);
            f_width = (f_width / f_textureSize);
        }
        else
        {
            float halfSize = (f_textureSize * 0.5f);

            f_x = f_x / halfSize;
            f_y = 1f - (f_y / halfSize);
            f_height = -(f_height / halfSize);
            f_width = (f_width / halfSize);
        }

        r_rect = new Rect(f_x, f_y, f_width, f_height);

        // The pixel rect keeps the XML values unscaled and unflipped.
        r_rectPixel = new Rect(f_xPixel, f_yPixel, f_widthPixel, f_heightPixel);
    }

    public string name
    {
        get { return s_name; }
    }

    public float x
    {
        get { return f_x; }
    }

    public float y
    {
        get { return f_y; }
    }

    public float height
    {
        get { return f_height; }
    }

    public float width
    {
        get { return f_width; }
    }

    public Rect rect
    {
        get { return r_rect; }
    }

    public float xPixel
    {
        get { return f_xPixel; }
    }

    public float yPixel
    {
        get { return f_yPixel; }
    }

    public float heightPixel
    {
        get { return f_heightPixel; }
    }

    public float widthPixel
    {
        get { return f_widthPixel; }
    }

    public Rect rectPixel
    {
        get { return r_rectPixel; }
    }
}
