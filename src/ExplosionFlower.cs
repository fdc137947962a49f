/*
 * On Start, places particleCount images with random sprites across the object's width, then makes
 * every child jump outward and down with DOTween. The width is cut into equal columns, and one
 * image goes at a random point in each column, so the images spread from left to right.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ExplosionFlower : MonoBehaviour
{
    public int particleCount = 10;//block数量
    public float lifeTime = 2f;//存活时间
    public Sprite[] textures;//花瓣贴图资源

    void Start()
    {
        var rectTransform = GetComponent<RectTransform>();
        float rectWidth = rectTransform.rect.width;
        float rectHeight = rectTransform.rect.height;
        // Truncated to int: width 305 with 10 particles gives columns 30 wide, starting at -152.5,
        // -122.5 and so on.
        int blockWidth = (int)(rectWidth / particleCount);
        float initX = -rectWidth / 2;
        float initY = 0;
        // The random heights span 0 to half the rect height in local coordinates.
        Rect rect = new Rect(initX, initY, blockWidth, rectHeight / 2);
        Vector3 pos = Vector3.zero;
        for (int i = 0; i < particleCount; i++)
        {
            rect.x = initX + blockWidth * i;
            pos = RandomBlockPos(rect, 0);
            RandomAddImage("flower " + i, pos, transform);
        }
        DoExplosion();
    }

    /// <summary>
    /// 爆炸动画
    /// </summary>
    private void DoExplosion()
    {
        Transform child = null;
        Vector3 pos = Vector3.zero;
        for (int i = 0; i < transform.childCount; i++)
        {
            child = transform.GetChild(i);
            // Children right of x = 0 move 100 further right and the others 100 left; all drop
            // 300, with two hops of power 20 over 0.5 s.
            if (child.localPosition.x > 0)
            {
                pos.x = child.localPosition.x + 100;
            }
            else
            {
                pos.x = child.localPosition.x - 100;
            }
            pos.y = child.localPosition.y - 300;
            child.DOLocalJump(pos, 20, 2, 0.5f);
        }
    }

    /// <summary>
    /// 根据Rect获取随机坐标
    /// </summary>
    /// <param name="rect">Rect</param>
    /// <param name="zOrder">z轴</param>
    /// <returns></returns>
    private Vector3 RandomBlockPos(Rect rect, int zOrder)
    {
        var randomX = Random.Range(rect.x, rect.x + rect.width);
        var randomY = Random.Range(rect.y, rect.y + rect.height);
        return new Vector3(randomX, randomY, zOrder);
    }

    private GameObject RandomAddImage(string name, Vector3 pos, Transform parent)
    {
        // The textures array must not be empty; the int upper bound is exclusive.
        int randomNum = Random.Range(0, textures.Length);
        GameObject block = new GameObject(name);
        Image blockImage = block.AddComponent(typeof(Image)) as Image;
        blockImage.sprite = textures[randomNum];
        block.transform.SetParent(parent);
        block.transform.localScale = Vector3.one;
        block.transform.localPosition = pos;
        return block;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
