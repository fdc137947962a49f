using UnityEngine;
using UnityEngine.UI;

public class SkillStartEffect : MonoBehaviour {

    public Text skillNameText;
    public Image icon;

    // Use this for initialization
    void Start () {

        // Lives one second, whatever its contents.
        Destroy(gameObject, 1);
    }
	
    // Update is called once per frame
	void Update () {
	
	}

    public void SetSkillName(string name)
    {
        skillNameText.text = name;
    }

    public void SetIcon(string imagePath)
    {
        // A missing resource yields a null sprite.
        icon.sprite = Resources.Load<Sprite>(imagePath);
        icon.SetNativeSize();
    }
}
