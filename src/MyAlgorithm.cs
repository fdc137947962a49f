/*
 * Static list randomizers built on UnityEngine.Random.Range, whose integer form excludes its upper
 * bound. FisherYatesShuffle and KnuthDurstenfeldShuffle reorder the given list in place.
 * InsideOutAlgorithm returns a shuffled copy and leaves its input alone. ReservoirSampling returns
 * m elements drawn from the input.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyAlgorithm
{
    /**
     * 洗牌算法
     * 洗牌算法也有很多，其中比较著名的是 Knuth-Durstenfeld Shuffle（洗牌算法高效率版）。其算法为：
     * 
     * 1. 从数组最后一个元素开始，数组中最后一个元素用count-1索引。
     *    产生一个随机数index，用来指向数组中的一个位置，这个位置将和最后一个位置交换数据。index的取值范围是[0count - 1)，（0为了保证index始终指向不是末尾的，因为还没有打乱算法，count-1是因为真实的末尾下标是count-1而如果是count就越界了）。
     *    将数组中下标为index的数据和最后一个数据交换位置。这一步的效果是打乱数组最后一个数据，即将数组末尾的数据（从不打乱过的数据中随机选择的一个）调换到了没有打乱过的数据区域的尾部（没有打乱过的数据左边的第一个，或者说打乱过的区域中最左边的一个）。
     *    
     * 2. 将数组索引向前移动一位，在打乱过的数据的最左边（未打乱过的数据最右边）的元素算起向前数的第2个元素开始（数组中第count-2个索引对应的位置），重复第1步的工作。
     * 
     * 3. 直到数组中第一个数据完成1~2的步骤为止
    */
    public static void FisherYatesShuffle<T>(List<T> list)
    {
        List<T> newList = new List<T>();
        // Moves a random remaining element into newList until the input is empty, then appends
        // them all back, so the caller's list object ends up shuffled.
        while(list.Count > 0) {
            int random = Random.Range(0, list.Count);
            newList.Add(list[random]);
            list.RemoveAt(random);
        }
        for(int i = 0; i < newList.Count; i++) {
            list.Add(newList[i]);
        }
    }
    public static void KnuthDurstenfeldShuffle<T>(List<T> list)
    {
        T temp;
        int random;
        for (int i = 0; i < list.Count; i++)
        {
            // Pass i draws only from the unfixed prefix [0, Count-i) and swaps the pick into slot
            // Count-1-i. With 4 items, pass 0 picks from 0..3 into slot 3, and pass 3 can only
            // pick index 0.
            random = Random.Range(0, list.Count - i);
            temp = list[random];
            list[random] = list[list.Count - 1 - i];
            list[list.Count - 1 - i] = temp;
        }
    }

    /**
    * 内向外算法
    * Inside-Out Algorithm是 Fisher-Yates Shuffle（Fisher-Yates洗牌算法） 的一个一次完成的简化版本。
    * 先复制一份数组，再从末尾开始，每次在[0, count]范围内取一个随机下标，
    * 将该下标的数据与当前末尾位置的数据交换，直到数组开头。
    */
    // 得到一个数组
    public static List<T> InsideOutAlgorithm<T>(List<T> list)
    {
        List<T> newList = new List<T>();
        for (int i = 0; i < list.Count; i++)
        {
            newList.Add(list[i]);
        }

        int random; T temp;
        for (int count = newList.Count - 1; count >= 0; count--)
        {
            random = Random.Range(0, count + 1);
            temp = newList[random];
            newList[random] = newList[count];
            newList[count] = temp;
        }

        return newList;
    }

    // 蓄水池抽样算法
    public static List<T> ReservoirSampling<T>(List<T> list, int m)
    {
        // m must not exceed list.Count, or copying the first m elements indexes past the end and
        // throws. Each later element i replaces a random slot with probability m/(i+1).
        List<T> newList = new List<T>(m);
        for (int i = 0; i < m; i++)
        {
            newList.Add(list[i]);
        }

        for (int i = m; i < list.Count; i++)
        {
            // 抽样的同时打乱
            // 每次抽得到的索引不同，不同抽样结果得到不同的打乱效果
            int random = Random.Range(0, i + 1);
            if (random < m)
            {
                newList[random] = list[i];
            }
        }

        return newList;
    }
}
