/*
 * Keeps a Toggle in step with the sound on/off state: Start copies Sound's current state into it,
 * and each change writes the toggle state back.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSoundToggle : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        _toggle = gameObject.GetComponent<Toggle>();
        // Set before the listener is added, so the initial value does not trigger OnValueChanged.
        _toggle.isOn = Sound.instance.IsEnabled();
        _toggle.onValueChanged.AddListener(OnValueChanged);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnValueChanged(bool value)
    {
        Sound.instance.SetEnabled(_toggle.isOn);
    }

    void OnDestroy()
    {
        _toggle.onValueChanged.RemoveListener(OnValueChanged);
    }

    private Toggle _toggle;
}
