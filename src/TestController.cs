/*
 * Test scene controller. Start shows the count of each rubbish type from LevelData with the time
 * taken, then loops a sprite along a curved path between two screen anchors. OnParticleClick
 * spawns a burst of numToSpawn particles at the origin, coloured by blending two random hues.
 */
using DG.Tweening;
using PE2D;
using UnityEngine;
using UnityEngine.UI;

public class TestController : BaseController
{
    public Text[] rubbishTexts;

    public Transform trStart;
    public Transform trEnd;

    public Transform trailSprite;

    public WrapAroundType wrapAround;

    public float speedOffset = 0.01f;
    public float lengthMultiplier = 40f;
    public int numToSpawn = 200;

    protected override void Start()
    {
        base.Start();

        // 测试
        System.DateTime startTime = System.DateTime.Now;
        rubbishTexts[0].text = string.Format("可回收垃圾条数: {0}", LevelData.instance.GetDataCount(RubbishType.RECYCLING));
        rubbishTexts[1].text = string.Format("干垃圾条数: {0}", LevelData.instance.GetDataCount(RubbishType.DRY));
        rubbishTexts[2].text = string.Format("湿垃圾条数: {0}", LevelData.instance.GetDataCount(RubbishType.WET));
        rubbishTexts[3].text = string.Format("有害垃圾条数: {0}", LevelData.instance.GetDataCount(RubbishType.INJURANT));
        // Wall-clock time in milliseconds for the four count lookups above.
        Debug.Log("耗时： " + (System.DateTime.Now - startTime).TotalMilliseconds);

        TestTrail();
    }

    private void TestTrail()
    {
        // 设置轨迹点的起始位置
        Vector3 start = Camera.main.ScreenToWorldPoint(trStart.position);
        // 让Z轴离相机的距离为10
        start.z = 10f;
        // 设置轨迹的物体的起始位置
        trailSprite.position = start;

        // 设置轨迹的终点
        Vector3 end = Camera.main.ScreenToWorldPoint(trEnd.position);
        // 让Z轴离相机的距离为10
        end.z = 10f;

        //let's make 3 vectors to make up our full path
        Vector3[] p = new Vector3[] { start, new Vector3(end.x*0.5f, end.y*0.5f, 10), end};

        // CatmullRom passes through all three points over 1 second; -1 loops forever and OutQuad
        // slows each pass toward the end.
        trailSprite.DOPath(p, 1f, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.OutQuad).SetLoops(-1);
    }

    private void SpawnExplosion(Vector2 position)
    {
        // The integer overload of Random.Range excludes its maximum, so this is a whole number 0
        // to 5 and the next adds 0 or 1, wrapping with % 6. Example: 5 plus 1 gives 0.
        float randomNum = UnityEngine.Random.Range(0, 6);
        float secondValue = (randomNum + UnityEngine.Random.Range(0, 2)) % 6;

        Color primaryColor = StaticExtensions.Color.FromHSV(randomNum, 0.5f, 1f);
        Color secondaryColor = StaticExtensions.Color.FromHSV(secondValue, 0.5f, 1f);

        for (int i = 0; i < numToSpawn; i++)
        {
            // 1 - 1/r for r in 1 to 10 lies between 0 and 0.9. Example: r = 2 with speedOffset
            // 0.01 gives 18 * 0.5 * 0.01 = 0.09.
            float speed = 18f * (1f - 1f / UnityEngine.Random.Range(1f, 10f)) * speedOffset;

            ParticleBuilder builder = new ParticleBuilder()
            {
                velocity = StaticExtensions.Random.RandomVector2(speed, speed),
                wrapAroundType = wrapAround,
                lengthMultiplier = lengthMultiplier,
                velocityDampModifier = 0.94f,
                removeWhenAlphaReachesThreshold = true
            };

            Color c = Color.Lerp(primaryColor, secondaryColor, UnityEngine.Random.Range(0f, 1f));

            float spawnDistance = 320f;

            Vector2 startscale = new Vector2(2f, 1f);

            // Create a particle with the above variables
            ParticleFactory.instance.CreateParticle(position, c, spawnDistance, startscale, builder);
        }
    }

    public void OnParticleClick()
    {
        SpawnExplosion(Vector2.zero);
    }

    private void Update()
    {
    }
}
