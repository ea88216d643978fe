/*
 * Static helpers for a Unity scene: the angle between two points, a downward raycast that finds
 * road height ahead of a point, a minutes:seconds:hundredths formatter, a shrinking pool of random
 * names, and a per-instance list of seven players returned in shuffled order. initNamePool and
 * getName share the static name pool.
 */
using UnityEngine;

[System.Serializable]
public class Utils : MonoBehaviour 
{
	/// <summary>
	/// getName draws from this shared pool without replacement, and initNamePool restores these
	/// same seven names.
	/// </summary>
	static UnityScript.Lang.Array _nameList = new UnityScript.Lang.Array(new string[]
        {
            "Alan.Brook", 
            "Felix.Grant", 
            "Owen.Hart", 
            "Ivan.Lowe", 
            "Leo.March", 
            "Chrysanthemum",
            "Daisy.Marguerite"});
    
    #region MemberField
    UnityScript.Lang.Array playerDataList = null;
    #endregion

    ///2点の間の角度を算出
    public static float getAngleBetweenPoint(float px1, float py1,float px2, float py2) 
    {
		float dx = (px2 - px1);
		float dy= (py2 - py1);
		// This is the distance between the points. Identical points make it zero, so the angle
		// comes out NaN.
		float longSide = Mathf.Sqrt((Mathf.Pow(dx, 2) + (Mathf.Pow(dy, 2))));
		
		float cosSita = dx/longSide;
		float radian = Mathf.Acos(cosSita);
		
		// Converts radians to degrees, in the range 0 to 180. Acos cannot tell up from down, so
		// the sign comes from dy: from (0,0) to (0,-1) the angle is 90, negated to -90.
		float eulerAngle = 180/(Mathf.PI/radian);
		
		if ( dy < 0)
			eulerAngle = -eulerAngle;
		else if (dy == 0 && dx < 0)
			eulerAngle = 180;

        return eulerAngle;		
	}
	
	public static Vector3 getHeight(Vector3 point, float direction) 
    {
		
        Vector3 newPoint = point;
        // The ray starts 1 unit above and 1.2 units ahead along z, or behind when direction is
        // negative. The 2-unit ray then reaches 1 unit below the original point.
        newPoint.y += 1;
        newPoint.z += 1.2f * direction;

		Ray interval_ray = new Ray(newPoint, Vector3.down);
		RaycastHit rayHit = new RaycastHit();
		
		Vector3 targetHeight = Vector3.zero;
		
		// Only hits on objects tagged as road count. Every other case returns Vector3.zero.
		if (Physics.Raycast(interval_ray, out rayHit, 2) && rayHit.transform.tag == Constant.ROAD_TAG) 
        {
			Debug.DrawLine(newPoint, rayHit.point);
			targetHeight = rayHit.point;
		} 
        else 
            targetHeight = Vector3.zero; 
		
		return targetHeight;
	}

    public static string timeToString(float time)
    {
        string strTime = string.Empty;
        int minute = 0;
        int second = 0;

        second = UnityScript.Lang.UnityBuiltins.parseInt(time);
        minute = Mathf.FloorToInt(second / 60);
        second = second % 60;
        // Subtracts only the whole seconds within the minute, and the last two digits of the
        // formatted value are the hundredths. For 75.25: second is 75, minute 1, second 15, time
        // 60.25, giving "01:15:25".
        time -= second;

        strTime = time.ToString("f2");
        return (minute < 10 ? "0" + minute : minute.ToString()) + ":" +
            (second < 10 ? "0" + second : second.ToString()) + ":" +
            strTime.Substring(strTime.Length - 2, 2);              
    }

	public static void initNamePool()
    {
		_nameList = new UnityScript.Lang.Array(new string[]
        {
            "Alan.Brook", 
            "Felix.Grant", 
            "Owen.Hart", 
            "Ivan.Lowe", 
            "Leo.March", 
            "Chrysanthemum",
            "Daisy.Marguerite"});
	}
	
	public static string getName()
    {	
		int num = Random.Range(0,_nameList.Count);
		string name = (string)_nameList[num];
		// Removing the drawn name prevents repeats until initNamePool refills the pool.
		_nameList.RemoveAt(num);		
		return name;
	}

    public virtual UnityScript.Lang.Array getOtherPlayerData()
    {
        // The list is built once per instance, and later calls reuse the same seven entries.
        if (null == playerDataList)
        {
            playerDataList = new UnityScript.Lang.Array();
            
            PlayerData playerData = null;
            playerData = new PlayerData();
            playerData.playerName = "Alan.Brook";
            playerData.PlayerPower = 8.0f;            
            playerDataList.Push(playerData);

            playerData = new PlayerData();
            playerData.playerName = "Felix.Grant";
            playerData.PlayerPower = 7.5f;
            playerDataList.Push(playerData);

            playerData = new PlayerData();
            playerData.playerName = "Owen.Hart";
            playerData.PlayerPower = 7.1f;
            playerDataList.Push(playerData);

            playerData = new PlayerData();
            playerData.playerName = "Ivan.Lowe";
            playerData.PlayerPower = 6.8f;
            playerDataList.Push(playerData);

            playerData = new PlayerData();
            playerData.playerName = "Leo.March";
            playerData.PlayerPower = 7.8f;
            playerDataList.Push(playerData);

            playerData = new PlayerData();
            playerData.playerName = "Chrysanthemum";
            playerData.PlayerPower = 8.3f;
            playerDataList.Push(playerData);

            playerData = new PlayerData();
            playerData.playerName = "Daisy.Marguerite";
            playerData.PlayerPower = 6.5f;
            playerDataList.Push(playerData);
        }
        
        UnityScript.Lang.Array tempListData = playerDataList.Slice(0, playerDataList.Count);
        // Each pass moves a random element from the untouched front part to the end, which leaves
        // a random permutation. Shuffling the copy keeps the cached list in its fixed order.
        for (int i = tempListData.Count; i > 0; i--)
        {
            int index = Random.Range(0, i);
            PlayerData playerData = (PlayerData)tempListData[index];
            tempListData.RemoveAt(index);
            tempListData.Push(playerData);
        }
        return tempListData;
    }
}

[System.Serializable]
public class PlayerData : MonoBehaviour
{
    #region MemberField
    public string playerName;
    public float PlayerPower;
    #endregion
}
[System.Serializable]
public class BezierPointInfo
{
    #region MemberField
    public Vector3 starting;
    public Vector3 intermediate;
    public Vector3 end;
    #endregion
}
