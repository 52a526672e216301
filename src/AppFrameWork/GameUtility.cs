#if !NETFX_CORE
#else
using System.Linq;
#endif
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using System;

namespace AppFrameWork
{
public class GameUtility
{
    public static float Distance(Vector3 v1, Vector3 v2, bool notY = true)
    {
        if (notY)
        {
            v1.y = 0;
            v2.y = 0;
        }

        return Vector3.Distance(v1, v2);
    }

    public static Vector3 Direction(Vector3 v1, Vector3 v2, bool notY = true)
    {
        if (notY)
        {
            v1.y = 0;
            v2.y = 0;
        }
        Vector3 direction = v1 - v2 ;
        direction.Normalize();
        return direction;
    }

    public static float Angle(Vector3 v1, Vector3 v2, bool notY = true)
    {
        if (notY)
        {
            v1.y = 0;
            v2.y = 0;
        }

        return Vector3.Angle(v1, v2);
    }

    public static string getDeviceID()
    {
        return SystemInfo.deviceUniqueIdentifier.ToString();
    }

    public static Vector3 getRandomPoint(Vector3 point, float range)
    {
        Vector3 res = new Vector3();
        res.x = point.x + App.RandomUtils.limit(-range, range);
        res.y = point.y;
        res.z = point.z + App.RandomUtils.limit(-range, range);
        return res;
    }

    public static Transform FindDeepChild(GameObject _target, string _childName)
    {
        Transform tr = _target.transform.Find(_childName);

        if (tr == null)
            foreach (Transform child in _target.transform)
            {
                tr = FindDeepChild(child.gameObject, _childName);
                if (tr != null)
                    return tr;
            }
        return tr;
    }

    public static T FindDeepChild<T>(GameObject _target, string _childName) where T : Component
    {
        Transform tr = FindDeepChild(_target, _childName);
		if (tr != null)
		{
			return tr.gameObject.GetComponent<T>();
		}
		return null;
    }

    public static double ConvertDateTimeInt(System.DateTime time)
    {
        System.DateTime origin = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0));
        return System.Math.Floor((time - origin).TotalMilliseconds);
    }

    public static System.DateTime ConvertIntDateTime(double millisecond)
    {
        System.DateTime origin = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0));
        return origin.AddMilliseconds(millisecond);
    }

    public static void ChangeLayer(Transform trans, int targetLayer)
    {
        trans.gameObject.layer = targetLayer;
        foreach (Transform tran in trans)
        {
            ChangeLayer(tran, targetLayer);
        }
    }

    public static string md5Hash(string str)
    {
        MD5 md5 = MD5.Create();

        // byte类型的数组转换为字符串
        byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(str);
        // 哈希运算
        byte[] hash = md5.ComputeHash(inputBytes);
        // 因为一个byte是8位，也就是2个16进制数，所以, 这里以x2 代表2个小写的16进制数
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            sb.Append(hash[i].ToString("x2"));
        }
        return sb.ToString();
    }

    public static void asyncWhilst(Action<Action<bool>> test, Action<Action<bool>> iteratee, Action<bool> callback)
    {
        Action<bool> next = null;
        Action<bool> check = (truth) =>
        {
            if (!truth)
            {
                callback(false);
            } else
            {
                iteratee(next);
            }
        };

        next = (error) =>
        {
            if (error){
                callback(error);
            } else
            {
                test(check);
            }
        };

        test(check);
    }

    public static string getShowTimeStr(int Timestamp , int limit = 3)
    {
        if (Timestamp < 0)
        {
            Timestamp = 0;
        }
        int H = Mathf.FloorToInt(Timestamp / 60 / 60);
        int M = Mathf.FloorToInt(Timestamp / 60) - H * 60;
        int S = Timestamp % 60;
        if (limit == 2)
        {
            return string.Format("{0:D2}:{1:D2}", M, S);
        }
        else
        {
            return string.Format("{0:D2}:{1:D2}:{2:D2}", H, M, S);
        }
    }

    public static int getDays(double millisecond)
    {
        System.DateTime dtEpoch = ConvertIntDateTime(millisecond);
        return Mathf.CeilToInt((float)System.DateTime.Now.Subtract(dtEpoch).TotalDays);
    }

	public static void Log(string message)
	{
		if (GlobalConfig.IsDebug)
		{
			Debug.Log(message);
		}
	}
}
}
