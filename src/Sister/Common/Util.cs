/*
 * Static helpers for a game built around RubbishType values. They locate tagged controller objects
 * and change scenes with or without a fade. They map RubbishType values to enum names and display
 * labels, and compute level gold, star ratings and mistake penalties from remaining time and
 * SkillManager skill values. The rectangle tests compare two RectTransforms as center-based boxes,
 * and the random helpers shuffle lists, split totals and pick rubbish types. None of the methods
 * keeps state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Sister.Common
{
    public class Util
    {
        public static GameObject FindGameController()
        {
            // Unity returns null when no active object carries the tag.
            return GameObject.FindGameObjectWithTag("GameController");
        }

        public static GameObject FindTitleController()
        {
            return GameObject.FindGameObjectWithTag("TitleController");
        }

        public static void ChangeScene(GameScene scene, bool fade = true)
        {
            // The enum member's name becomes the scene name, so each GameScene value must match a
            // scene in the build.
            ChangeScene(scene.ToString(), fade);
        }

        public static void ChangeScene(string sceneName, bool fade = true)
        {
            if (fade)
            {
                // Hands the load to Initiate.Fade with black and 1.5f. Without a fade, the scene
                // loads at once through SceneManager.
                Initiate.Fade(sceneName, Color.black, 1.5f);
            }
            else
            {
                SceneManager.LoadScene(sceneName);
            }
        }

        public static RubbishType RubbishTypeByName(string name)
        {
            // Matching against the enum member names is exact and case-sensitive. Null or any
            // other text falls through to UNKNOWN.
            if (RubbishType.RECYCLING.ToString().Equals(name))
            {
                return RubbishType.RECYCLING;
            }

            if (RubbishType.DRY.ToString().Equals(name))
            {
                return RubbishType.DRY;
            }

            if (RubbishType.WET.ToString().Equals(name))
            {
                return RubbishType.WET;
            }

            if (RubbishType.INJURANT.ToString().Equals(name))
            {
                return RubbishType.INJURANT;
            }

            return RubbishType.UNKNOWN;
        }

        public static string RubbishType2Name(RubbishType type)
        {
            // Gives the Chinese display label for each type. UNKNOWN and any unlisted value get
            // the unknown label.
            switch (type)
            {
                case RubbishType.DRY:
                    return "干垃圾";
                case RubbishType.INJURANT:
                    return "有害垃圾";
                case RubbishType.RECYCLING:
                    return "可回收物";
                case RubbishType.WET:
                    return "湿垃圾";
                default:
                    return "未知";
            }
        }

        public static string GetQuestDesc(Quest q)
        {
            // Builds rich text with the target count and the type label each wrapped in red color
            // tags.
            return "找到<color=red>" + q.targetCount + "</color>种" + "<color=red>" + RubbishType2Name(q.type) + "</color>";
        }

        public static string GetLevelText(int level)
        {
            return "" + level;
        }

        public static string GetLevelBonusText(int bonus)
        {
            return "得到" + bonus + "金币奖励。";
        }

        public static int GetLevelBonusGold(int baseBonus, int levelTime, int remainingTime)
        {
            // The time bonus is up to 10% of the base, scaled by the share of time left. For
            // example, base 100, levelTime 60 and remaining 30 give (int)(30 * 0.1 / 60 * 100) =
            // 5.
            int timeBonus = (int)(remainingTime * 0.1f / levelTime * baseBonus);
            // The ClearBonus skill value is read as a percent of the base. A value of 20 adds
            // (int)(100 * 0.2) = 20, giving 125 in total with the example above.
            var skillPercentBonus = SkillManager.instance.GetSkillValue(SkillType.ClearBonus) * 0.01;
            var skillBonus = (int)(baseBonus * skillPercentBonus);
            Debug.Log("baseBonus: " + baseBonus + ", timeBonus: " + timeBonus + "， skillBonus：" + skillBonus);
            return baseBonus + timeBonus + skillBonus;
        }

        public static int GetWrongReduceTime()
        {
            var skillValue = SkillManager.instance.GetSkillValue(SkillType.TimeReduce);
            // A mistake always costs at least 1, however high the TimeReduce skill value is.
            return Mathf.Max(GameConst.MISTAKE_REDUCE_TIME - skillValue, 1);
        }

        public static int GetLevelStarScore(int starMax, int levelTime, int remainingTime)
        {
            float timePercent = remainingTime * 1.0f / levelTime;
            Debug.Log("评星percent： " + timePercent);
            // The 0.2 offset lifts the rating. With starMax 3, 40 of 60 left gives (int)(0.867 *
            // 3) = 2, and none left gives (int)(0.6) = 0, which is raised to 1.
            return Mathf.Max((int)((timePercent + 0.2f) * starMax), 1);
        }

        public static bool IsRectIntersectByCameraMode(RectTransform rect1, RectTransform rect2)
        {
            Debug.Log("IsRectTransformOverlap: position.x = " + rect1.position.x + ", rect1.rect.width = " + rect1.rect.width);
            // World positions become screen pixels through Camera.main, while rect widths and
            // heights are used unscaled.
            var pos1 = Camera.main.WorldToScreenPoint(rect1.position);
            var pos2 = Camera.main.WorldToScreenPoint(rect2.position);
            Debug.Log("pos1.x = " + pos1.x);
            // The position is treated as the box center, extending half the width and half the
            // height each way.
            float minX1 = pos1.x - rect1.rect.width / 2f;
            float maxX1 = pos1.x + rect1.rect.width / 2f;
            float minY1 = pos1.y - rect1.rect.height / 2f;
            float maxY1 = pos1.y + rect1.rect.height / 2f;

            float minX2 = pos2.x - rect2.rect.width / 2f;
            float maxX2 = pos2.x + rect2.rect.width / 2;
            float minY2 = pos2.y - rect2.rect.height / 2f;
            float maxY2 = pos2.y + rect2.rect.height / 2f;

            // Boxes that only touch at an edge count as separate, because the tests use <=.
            bool nx = maxX1 <= minX2 || maxX2 <= minX1;
            bool ny = maxY1 <= minY2 || maxY2 <= minY1;

            return !(nx || ny);
        }

        public static bool IsRectIntersectByOverlayMode(RectTransform rect1, RectTransform rect2)
        {
            // Positions are compared as they are, with no camera conversion.
            Vector3 pos1 = rect1.position;
            Vector3 pos2 = rect2.position;

            Debug.Log("pos1.x = " + pos1.x);
            float minX1 = pos1.x - rect1.rect.width / 2f;
            float maxX1 = pos1.x + rect1.rect.width / 2f;
            float minY1 = pos1.y - rect1.rect.height / 2f;
            float maxY1 = pos1.y + rect1.rect.height / 2f;

            float minX2 = pos2.x - rect2.rect.width / 2f;
            float maxX2 = pos2.x + rect2.rect.width / 2;
            float minY2 = pos2.y - rect2.rect.height / 2f;
            float maxY2 = pos2.y + rect2.rect.height / 2f;

            bool nx = maxX1 <= minX2 || maxX2 <= minX1;
            bool ny = maxY1 <= minY2 || maxY2 <= minY1;

            return !(nx || ny);
        }

        public static void QuitGame()
        {
            Application.Quit();
        }

        public static List<T> RandomSort<T>(List<T> list)
        {
            var random = new System.Random();
            var newList = new List<T>();
            foreach (var item in list)
            {
                // Each item goes into a random one of Count + 1 slots, which yields a random order
                // in a new list and leaves the input list unchanged.
                newList.Insert(random.Next(newList.Count + 1), item);
            }
            return newList;
        }
        public static long Timestamp()
        {
            // Gives seconds since the Unix epoch in UTC. Convert.ToInt64 rounds the fractional
            // seconds rather than truncating them.
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds);
        }

        public static int[] Random2Array(int value, int divide)
        {
            int valueTemp = value;
            int[] randomArray = new int[divide];
            // 确保没有0值
            for (int i = 0; i < randomArray.Length; i++)
                randomArray[i] = 1;

            // Every slot starts at 1, and the rest of value goes out one unit at a time to random
            // slots, so the parts sum to value. For example, value 10 and divide 3 start at
            // [1,1,1] and hand out 7 more. If value is below divide, the loop never runs and all
            // parts stay 1.
            valueTemp -= randomArray.Length;

            int index = 0;
            while (valueTemp > 0)
            {
                index = UnityEngine.Random.Range(0, randomArray.Length);
                randomArray[index] += 1;
                valueTemp--;
            }

            return randomArray;
        }

        public static RubbishType[] RandomRubbishTypes(int count)
        {
            RubbishType[] allType = new RubbishType[] { RubbishType.RECYCLING, RubbishType.DRY, RubbishType.WET, RubbishType.INJURANT };
            RubbishType[] randomType = new RubbishType[count];

            for (int i = 0; i < count; i++)
            {
                // Picks from the unused front of the array, then moves the last unused type into
                // the picked slot so no type repeats. A count above 4 indexes out of range.
                int index = UnityEngine.Random.Range(0, allType.Length - i);
                randomType[i] = allType[index];
                allType[index] = allType[allType.Length - i - 1];
            }

            return randomType;
        }

        public static RubbishType RandomRubbishType()
        {
            RubbishType[] allType = new RubbishType[] { RubbishType.RECYCLING, RubbishType.DRY, RubbishType.WET, RubbishType.INJURANT };
            // The upper bound 4 is exclusive, so index is 0 to 3 and all four types can be picked.
            int index = UnityEngine.Random.Range(0, 4);
            return allType[index];
        }
    }
}
