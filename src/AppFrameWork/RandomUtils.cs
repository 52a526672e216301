/*
 * Produces random numbers from a shuffled table of the integers 0 to 999999, held by one lazily
 * created shared instance. initRandomSeed must run first, because limit, and through it
 * limitInteger, randomArray and shuffleArray, index that table.
 */
namespace AppFrameWork{
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class RandomUtils
{
    private static RandomUtils _instance;
    public static RandomUtils Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = new RandomUtils();
            }
            return _instance;
        }
    }
    
    List<int> m_aryRandomSeed = new List<int>();
    int m_nSeedMax = 1000000;

    public void initRandomSeed()
    {
        // Fills the slots with 0..999999, then swaps each slot with a randomly chosen one to
        // shuffle them.
        for (int i = 0; i < m_nSeedMax ;i++)
        {
            m_aryRandomSeed.Add(i);
        }

        for (int i = 0; i < m_nSeedMax; i++)
        {
            int nRandom = Random.Range(0, m_nSeedMax);
            int a = m_aryRandomSeed[nRandom];
            m_aryRandomSeed[nRandom] = m_aryRandomSeed[i];
            m_aryRandomSeed[i] = a;
        }
    }

    /// <summary>
    /// 在两个数范围内获取随机一个数
    /// </summary>
    /// <param name="from"></param>
    /// <param name="end"></param>
    /// <returns></returns>
	public float limit(float from, float end)
    { 
        if (from != Math.Min(from, end))
        {
            float temp = end;
            end = from;
            from = temp;
        }

        float rangeValue = end - from; 
        int nRandom = Random.Range(0, m_nSeedMax);
        int a = m_aryRandomSeed[nRandom];
        m_aryRandomSeed[nRandom] = m_aryRandomSeed[0];
        m_aryRandomSeed[0] = a;
        // The chosen entry is at most 999999, so the result never passes 999999/1000000 of the way
        // to end; for limit(2, 5) with 500000 in slot 0 the result is 2 + 0.5 * 3 = 3.5.
        return from + (float)m_aryRandomSeed[0] / (float)m_nSeedMax * rangeValue;
    }

    /// <summary>
    /// 在两个数范围内获取随机一个整数
    /// </summary>
    /// <param name="from"></param>
    /// <param name="end"></param>
    /// <returns></returns>
	public int limitInteger(int from, int end)
    { 
        // limit 取 [from, end+1) 内的数，向下取整后 from 到 end 每个整数机会相同
        return Mathf.FloorToInt(limit(from, end + 1));
    }

    public List<T> randomArray<T>(List<T> array, int maxNum = 1)
    {
        List<T> tempArr = new List<T>(array);
        maxNum = Math.Max(maxNum, 1);
        List<T> newArr = new List<T>();
        // Asking for at least as many items as exist returns the whole copy in its original order;
        // an empty list gives back an empty list.
        if (maxNum >= tempArr.Count)
        {
            newArr = tempArr;
        }
        else
        {
            for (int i = 0; i < maxNum && newArr.Count < maxNum; i++)
            {
                // Partial Fisher-Yates: picks from the not-yet-chosen tail [i, Count-1] and swaps
                // it into slot i, so no item is picked twice.
                int j = limitInteger(i, tempArr.Count - 1);
                T temp = tempArr[j];
                tempArr[j] = tempArr[i];
                tempArr[i] = temp;
                newArr.Add(tempArr[i]);
            }
        }

        return newArr;
    }

    public List<T> shuffleArray<T>(List<T> arr)
    {
        int index;
        int count = 0;
        List<T> newArr = new List<T>(arr);
        foreach (var item in arr)
        {
            // Inside-out shuffle: index is drawn from 0 to the current position, the element there
            // moves to that position, and the new item takes its place.
            index = limitInteger(0, count++);
            newArr[count - 1] = newArr[index];
            newArr[index] = item;
        }
        return newArr;
    }
}
}
