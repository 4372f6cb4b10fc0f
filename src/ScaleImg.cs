/*
 * Resizes this Image once at Start so its height equals the Canvas height. Its width keeps the
 * original aspect ratio, or equals the Canvas width when ScaleW is set. An optional child is
 * scaled and moved by the same factors relative to the old parent size. For example, a 200×100
 * image on a 500-high canvas becomes 1000×500, and a 50-wide child at x 20 becomes 250 wide at x
 * 100. Later canvas size changes are not applied.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 界面元素可以按照当前屏幕来缩小.
/// 本脚本可以使得 transform 按照指定宽高比缩放.
/// </summary>
public class ScaleImg : MonoBehaviour
{
    //图片
    private Image _img;

    //画布
    public Canvas _Canvas;

    //子元素
    [Header("子元素")]
    public GameObject ChildImg;

    //缩放宽度
    public bool ScaleW;

    // Use this for initialization
    void Start()
    {
        _img = GetComponent<Image>();

        //以当前的图片作为参考
        Vector2 oldsizeDelta = _img.GetComponent<RectTransform>().sizeDelta;

        //计算比例
        float proportion = oldsizeDelta.x / oldsizeDelta.y;

        //计算大小
        float H = _Canvas.gameObject.GetComponent<RectTransform>().sizeDelta.y;

        float W = H*proportion;

        if (ScaleW)
        {
            // With ScaleW, the width no longer follows the original aspect ratio, so the image can
            // stretch.
            W = _Canvas.gameObject.GetComponent<RectTransform>().sizeDelta.x;
        }

        //子元素
        if (ChildImg != null)
        {
            Vector2 childImg_sizeDelta = ChildImg.GetComponent<RectTransform>().sizeDelta;
            Vector2 childImg_localPosition = ChildImg.transform.localPosition;
            float child_proportionW = childImg_sizeDelta.x / oldsizeDelta.x;
            float child_proportionH = childImg_sizeDelta.y / oldsizeDelta.y;
            float child_proportionX = childImg_localPosition.x / oldsizeDelta.x;
            float child_proportionY = childImg_localPosition.y / oldsizeDelta.y;

            //重新设置子元素的大小
            float child_currentW = W * child_proportionW;
            float child_currentH = H * child_proportionH;
            float child_currentX = W * child_proportionX;
            float child_currentY = H * child_proportionY;
            ChildImg.GetComponent<RectTransform>().sizeDelta = new Vector2(child_currentW, child_currentH);
            ChildImg.transform.localPosition = new Vector2(child_currentX, child_currentY);
        }

        //修改img
        _img.GetComponent<RectTransform>().sizeDelta = new Vector2(W, H);
    }
}
