/*
 * Holds a colour as hue in degrees, saturation, value and alpha; one constructor converts from RGB
 * and ToColor converts back.
 */
using UnityEngine;

[System.Serializable]
public class ColorHSV
{
    public float h;
    public float s;
    public float v;
    public float a;

    bool rv;

    public ColorHSV(float h, float s, float v)
    {
        if (rv) { }
        rv = true;
        this.h = h;
        this.s = s;
        this.v = v;
        this.a = 1;
    }

    public ColorHSV(float h, float s, float v, float a)
    {
        if (rv) { }
        rv = true;
        this.h = h;
        this.s = s;
        this.v = v;
        this.a = a;
    }

    /// <summary>
    /// For example (1, 0.5, 0) has max 1, min 0 and delta 1, giving v 1, s 1 and h 0.5 × 60 = 30
    /// degrees.
    /// </summary>
    public ColorHSV(Color color)
    {
        if (rv) { }
        rv = true;

        float min = Mathf.Min(Mathf.Min(color.r, color.g), color.b);
        float max = Mathf.Max(Mathf.Max(color.r, color.g), color.b);

        float delta = max - min;

        this.v = max;
        // Black gives a zero max, so saturation would divide by zero; it is stored as s 0 with hue
        // -1 instead.
        if (!Mathf.Approximately(max, 0f))
        {
            this.s = delta / max;
        }
        else
        {
            this.s = 0f;
            //shader fails with (nan, nan, 0)
            this.h = -1;
            return;
        }

        // Greys, with equal channels, also get s 0 and hue -1, because hue is undefined with no
        // chroma.
        if (Mathf.Approximately(min, max))
        {
            this.v = max;
            this.s = 0f;
            //shader fails with (nan, nan, 0)
            this.h = -1;
        }
        else
        {
            // Hue is measured from whichever channel is largest, offset by 0, 2 or 4 sixths of the
            // wheel, then scaled to degrees and lifted into 0..360.
            if (color.r == max)
                h = (color.g - color.b) / delta;
            else
            if (color.g == max)
                h = 2 + (color.b - color.r) / delta;
            else
                h = 4 + (color.r - color.g) / delta;

            h *= 60f;

            if (h < 0f)
                h += 360f;
        }
    }

    public virtual Color ToColor()
    {
        Color y;
        // Zero saturation yields grey from v alone, so the -1 hue stored for greys and black is
        // never read.
        if (this.s == 0f)
        {
            y = new Color(this.v, this.v, this.v, this.a);
        }
        else
        {
            float f = this.h / 60f;
            int i;
            // i picks the 60-degree sector and f2 the position inside it; e.g. h 120, s 1, v 0.75
            // gives sector 2 with f3 0 and f5 0, so the colour is (0, 0.75, 0).
            i = (int)Mathf.Floor(f);
            float f2 = f - i;
            float v = this.v;
            float f3 = v * (1f - this.s);
            float f4 = v * (1f - this.s * f2);
            float f5 = v * (1f - this.s * (1f - f2));
            Color color = new Color(0f, 0f, 0f, this.a);
            int num = i;
            if (num == 0)
            {
                color.r = v;
                color.g = f5;
                color.b = f3;
            }
            else
            if (num == 1)
            {
                color.r = f4;
                color.g = v;
                color.b = f3;
            }
            else
            if (num == 2)
            {
                color.r = f3;
                color.g = v;
                color.b = f5;
            }
            else
            if (num == 3)
            {
                color.r = f3;
                color.g = f4;
                color.b = v;
            }
            else
            if (num == 4)
            {
                color.r = f5;
                color.g = f3;
                color.b = v;
            }
            else
            {
                color.r = v;
                color.g = f3;
                color.b = f4;
            }
            y = color;
        }
        return y;
    }

    public override string ToString()
    {
        return string.Format("h: {0:0.00}, s: {1:0.00}, v: {2:0.00}, a: {3:0.00}", h, s, v, a);
    }
}
