/*
 * Scene singleton that exposes inspector-assigned prefabs through the static instance set in
 * Awake. RubbishItem instantiates sortDescText from it. If several exist, the last one to wake
 * wins.
 */
using UnityEngine;

class Prefabs : MonoBehaviour
{
    public RubbishItem rubbishItem;

    public QuestHint questHint;

    public FlyEffect flyEffect;

    public FloatingEffect floatingText;

    public SinkEffect sinkText;

    public FloatingEffect sortDescText;

    public WrongHint wrongHint;

    public GoldBonusHint goldBonusHint;

    public ClockWarning clockWarning;

    public AddTimeEffect addTimeEffect;

    public SkillStartEffect skillStartEffect;

    public static Prefabs instance;

    void Awake() {
        instance = this;
    }
}
