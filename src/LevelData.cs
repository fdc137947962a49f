/*
 * Holds the level's rubbish definitions and hands out random entries by category. Awake registers
 * this component as the static instance and calls DoSort. DoSort splits rubbishDef.dataArray into
 * four lists by type name and indexes every entry by Id. GetDataById reads that index. Every
 * RandomData and RandomDatas overload goes through the four-argument RandomDatas, which picks a
 * list and draws from an index range.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelData : MonoBehaviour
{
    // 垃圾数据列表
    public RubbishDef rubbishDef;

    // 可回收垃圾
    private List<RubbishDefData> _recyclingDatas;
    // 干垃圾
    private List<RubbishDefData> _dryDatas;
    // 湿垃圾
    private List<RubbishDefData> _wetDatas;
    // 有害垃圾
    private List<RubbishDefData> _injurantDatas;

    // 垃圾数据字典表，根据key索引快速获取垃圾数据
    private Dictionary<int, RubbishDefData> dataDict;

    public static LevelData instance;

    /// <summary>
    /// These are enum member names as strings. data.Type is matched against them with
    /// case-sensitive Equals, so a type spelled any other way lands in none of the lists.
    /// </summary>
    private static string RECYCLING = RubbishType.RECYCLING.ToString();
    private static string DRY = RubbishType.DRY.ToString();
    private static string WET = RubbishType.WET.ToString();
    private static string INJURANT = RubbishType.INJURANT.ToString();

    void Awake()
    {
        instance = this;

        _recyclingDatas = new List<RubbishDefData>();
        _dryDatas = new List<RubbishDefData>();
        _wetDatas = new List<RubbishDefData>();
        _injurantDatas = new List<RubbishDefData>();

        // 同类垃圾分成垃圾
        DoSort();
    }

    void Start()
    {

    }

    /// <summary>
    /// Returns null for an unknown id instead of throwing.
    /// </summary>
    public RubbishDefData GetDataById(int id) {
        if (dataDict.ContainsKey(id))
            return dataDict[id];

        return null;
    }

    /**
     * 记录垃圾编号（key）和垃圾数据（value）
     * 基于key的垃圾数据快速索引
    */
    private void DoSort() {
        RubbishDefData [] allRubbishDatas = rubbishDef.dataArray;

        dataDict = new Dictionary<int, RubbishDefData>();
        // Every entry is indexed by Id, including one whose type matches no list. A repeated Id
        // makes Dictionary.Add throw.
        foreach (RubbishDefData data in allRubbishDatas)
        {
            if (RECYCLING.Equals(data.Type))
            {
                _recyclingDatas.Add(data);
            }
            else if(DRY.Equals(data.Type)) {
                _dryDatas.Add(data);
            }
            else if(WET.Equals(data.Type)){
                _wetDatas.Add(data);
            }
            else if(INJURANT.Equals(data.Type)) {
                _injurantDatas.Add(data);
            }
            // 垃圾数据列表根据序号建立索引表
            dataDict.Add(data.Id, data);
        }
    }

    /**
     * 根据类型获取
    */
    private List<RubbishDefData> GetDataByType(RubbishType type)
    {
        if (type == RubbishType.RECYCLING)
            return _recyclingDatas;
        else if (type == RubbishType.DRY)
            return _dryDatas;
        else if (type == RubbishType.WET)
            return _wetDatas;
        else if (type == RubbishType.INJURANT)
            return _injurantDatas;
        else
            throw new System.Exception("未支持的类型: " + type.ToString());
    }

    public int GetDataCount(RubbishType type) {
        return this.GetDataByType(type).Count;
    }

    // 随机返回一个垃圾数据
    // 根据类型
    public RubbishDefData RandomData(RubbishType type) {
        return RandomDatas(type, 1, null, null)[0];
    }

    // 指定范围内，随机返回一个垃圾数据 start和end之间随机数据
    public RubbishDefData RandomData(RubbishType type, int start, int end) {
        return RandomDatas(type, 1, start, end)[0];
    }

    // 一次性返回多个垃圾数据
    // 根据类型
    public List<RubbishDefData> RandomDatas(RubbishType type, int count) {
        return RandomDatas(type, count, null, null);
    }

    // 指定范围内，随机返回多个垃圾数据
    public List<RubbishDefData> RandomDatas(RubbishType type, int count, int? start, int? end) {
        // UNKNOWN is replaced with a category from Sister.Common.Util.RandomRubbishType before a
        // list is chosen.
        if (type == RubbishType.UNKNOWN) {
            type = Sister.Common.Util.RandomRubbishType();
        }
        List<RubbishDefData> list = GetDataByType(type);
        if (start == null) {
            start = 0;
        }
        // With no range given, the whole category from index 0 to the last index is eligible.
        if (end == null) {
            end = list.Count - 1;
        }

        List<RubbishDefData> setDatasList = new List<RubbishDefData>();
        RubbishDefData rubbishData = null;
        // Draws are independent, so the same entry can appear more than once. A count of zero or
        // less returns an empty list.
        while (setDatasList.Count < count)
        {
            // The private overload clamps start into 0..Count-1 and caps end at Count-1. It then
            // draws with an exclusive bound of end+1, so end is inclusive. For example, with 7
            // entries, start 4 and end 10, the pick is index 4, 5 or 6.
            rubbishData = RandomData(list, (int)start, (int)end);
            setDatasList.Add(rubbishData);
        }

        return setDatasList;
    }

    /**
     * start：垃圾数据从第几个开始
     * end：结束的位置
     * 垃圾数据按照start下标开始，offset为结束下标所有的垃圾数据
     *  1 2 3 4 5 6 7
     *            ↑
     * count = 7 start = 4
    */
    private RubbishDefData RandomData(List<RubbishDefData> datas, int start, int end)
    {
        // 确保起始下标在列表范围内
        start = Mathf.Min(Mathf.Max(0, start), datas.Count - 1);
        // 确保掉落的垃圾列表不会超过数量外
        end = Mathf.Min(end, datas.Count - 1);
        
        // end + 1 修正为Min取得的最大的
        return datas[Random.Range(start, end + 1)];
    }
}
