/*
 * Displays one purchasable skill at a given level and forwards buy clicks to a callback. Level 0
 * means not bought. Values[level-1] is the bonus at a level, Prices[level] is the cost of the next
 * level, and Values.Length is the maximum level. SetData must run first, because the price, value
 * and level-limit getters read the stored SkillDefData.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillItem : MonoBehaviour
{
    public Text nameText;

    public Text descText;

    public Text priceText;

    public Button buyBtn;

    public RatingStar[] stars;

    private SkillDefData _data;

    // 技能等级，用于知悉已经购买的准确级别，下标1，算出当前的值
    public int _skillLevel;

    private System.Action<SkillItem> _onBuyClick;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetData(int skillLevel, SkillDefData data, System.Action<SkillItem> action) {
        this._skillLevel = skillLevel;
        this._data = data;

        this.nameText.text = data.Name;

        // 判断是否有购买
        if (skillLevel == 0) {
            descText.text = data.Desc1;
        } else {
            // Desc2 is used as a format string, and its placeholder receives the current level's
            // value.
            descText.text = string.Format(data.Desc2, GetValue());
        }
        
        this.priceText.text = GetPrice().ToString();

        // 等级显示
        this.SetLevel(skillLevel);

        this._onBuyClick = action;
    }

    /// <summary>
    /// 获取此技能的满级等级
    /// </summary>
    public int GetLevelMax() {
        return this._data.Values.Length;
    }

    /// <summary>
    /// 获取此技能的当前级
    /// </summary>
    public int GetSkillLevel() {
        return this._skillLevel;
    }

    /// <summary>
    /// 获取技能类型
    /// </summary>
    public SkillType GetSkillType() {
        return (SkillType)this._data.Id;
    }

    public int GetPrice() {
        if (IsFullLevel())
            return 0;
        // Prices is indexed by the current level, so level 0 reads the first purchase price.
        return this._data.Prices[_skillLevel];
    }

    public bool IsFullLevel() {
        return _skillLevel >= GetLevelMax();
    }

    /**
     * 获取下一等级技能的加成
    */
    public int GetNextValue() {
        // Capped at the maximum level. With Values {10, 20, 30}, level 1 gives 20, and level 3
        // still gives 30.
        int nextLevel = Mathf.Min(_skillLevel + 1, GetLevelMax());
        return _data.Values[nextLevel - 1];
    }

    public int GetValue() {
        return _skillLevel == 0 ? 0 : _data.Values[_skillLevel - 1];
    }

    /**
     * 显示指定等级显示到界面上，显示购买进度以及按钮文本信息
     */
    public void SetLevel(int level) {
        // star组件highlight高亮
        for (int i = 0; i < this.stars.Length; i++) {
            // Star i lights when level exceeds i, so level 2 lights stars 0 and 1.
            stars[i].SetHighlight(level > i);
        }

        string text = null;
        if (level == 0) {
            text = "购买";
        } else if (level >= GetLevelMax()) {
            text = "已满级";
        } else {
            text = "升级";
        }
        buyBtn.GetComponentInChildren<Text>().text = text;
    }

    /**
     * 获取技能数据
    */
    public SkillDefData GetData() {
        return this._data;
    }

    /**
     * 购买按钮的点击处理方法
    */
    public void OnBuyClick() {
        this._onBuyClick?.Invoke(this);
    }
}
