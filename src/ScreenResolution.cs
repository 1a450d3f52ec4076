/*
 * On Awake, works out the largest resolution with the m_Width:m_Height aspect that fits the
 * current screen and applies it fullscreen.
 */
using UnityEngine;


public class ScreenResolution : MonoBehaviour
{
    /// <summary>
    /// m_Width and m_Height are used as integer divisors, so zero throws DivideByZeroException.
    /// </summary>
    public int m_Width = 16;            // 设计分辨率的宽度
    public int m_Height = 9;            // 设计分辨率的高度

    int width;                      // 游戏像素宽度
    int height;                     // 游戏像素高度

    private void Awake()
    {
        Vector2 resolution = ViewResolution();//获取适配分辨率，并将值赋给设置的分辨率
        // Runs once on Awake. Later screen changes are not rechecked.
        Screen.SetResolution((int)resolution.x, (int)resolution.y, true);
    }

    /// 在不更改设计分辨率的情况下根据实际分辨率适配视口区域
    public Vector2 ViewResolution()
    {
        // 实际分辨率 
        int realw = Screen.width;
        int realh = Screen.height;
        // 计算实际分辨率宽高比 与  设计分辨率宽高比 
        float r1 = realw / m_Width;
        // Both ratios use integer division before the float assignment, so 1200 / 9 gives 133, not
        // 133.33.
        float r2 = realh / m_Height;

        // 1 是范围过小 2是范围过大
        // 缩小范围 就不用 把宽度高度变小 值也就 变大了
        if (r1 > r2)
        {
            // 修改高度像素为屏幕高度
            height = Screen.height;
            // 范围过小
            //  设置宽度 使用实际像素高除以设置的高乘以设置的宽
            width = realh / m_Height * m_Width;
        }
        else if (r1 < r2)
        {
            // For example, 1920x1200 at 16:9 gives r1 120 and r2 133, so the height becomes 1920 /
            // 16 * 9 = 1080 and the width stays 1920.
            height = realw / m_Width * m_Height;
            width = Screen.width;
        }
        else
        {
            // With equal ratios, the screen size is kept as it is.
            height = Screen.height;
            width = Screen.width;
        }
        // 返回计算后的分辨率
        return new Vector2(width,height);
    }

}
