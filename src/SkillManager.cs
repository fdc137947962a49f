/*
 * Looks up each skill's current value by combining a saved level with a per-type value table, and
 * logs every skill type's value when the component starts.
 */
using UnityEngine;

public class SkillManager : MonoBehaviour {

	public SkillDef skillDef;

    public static SkillManager instance;
    public void Awake() {
        instance = this;
    }

    private void Start() {
        Debug.Log("SkillManager-Start()");
        PrintSkillInfo();
    }

    private void PrintSkillInfo() {
        Debug.Log("----------------技能信息-----------------");
        foreach (var type in System.Enum.GetValues(typeof(SkillType))) {
            Debug.Log(type.ToString()+": "+ GetSkillValue((SkillType)type));
        }
        Debug.Log("-----------------------------------------");
    }

    public int GetSkillValue(SkillType type) {
        var skillDict = DataManager.GetInstance().GetData().skillDict;
        // Skill types with no saved level count as 0.
        if (!skillDict.ContainsKey(type.ToString())) {
            return 0;
        }
        var lv = skillDict[type.ToString()];
        // Rows are indexed by the enum's number and levels start at 1, so level 2 reads Values[1].
        return skillDef.dataArray[(int)type].Values[lv - 1];
    }
}
