/*
 * Stores level progress and player preferences, and persists them as JSON through Unity's
 * JsonUtility in a file under the app's persistent data folder. LoadSetting parses the file into a
 * temporary instance and copies every field across. Read or write failures are only logged, so the
 * current values stay in place. The level queries map level n to array index n-1 and treat level 1
 * as always unlocked and finished.
 */
using UnityEngine;  // For Debug.Log and JsonUtility
using System;       // For DateTime and Exception

using System.IO;




[Serializable()]
public class GameSetting{
	public int MaxLevel=1;
	/// <summary>
	/// The arrays cover 100 levels; in each, index n-1 is level n.
	/// </summary>
	public bool[] IsLevel = new bool[100];
	public bool[] IsLevelFinish = new bool[100];
	public bool[] IsLevelStar1 = new bool[100];
	public bool[] IsLevelStar2 = new bool[100];
	public bool[] IsLevelStar3 = new bool[100];
	public bool IsSound=true;
	public string Language=string.Empty;
 

	/// <summary>
	/// Adds a trailing separator of whichever kind the path already contains, then the file name.
	/// For example, "/data/files" becomes "/data/files/redballrolling.setting".
	/// </summary>
	private string SettingFile()
	{
		string path = Application.persistentDataPath;
		if (path.IndexOf("/") > -1)
		{
			if (!path.EndsWith("/"))
				path = path + "/";
		}
		if (path.IndexOf("\\") > -1)
		{
			if (!path.EndsWith("\\"))
				path = path + "\\";
		}
		path=path+"redballrolling.setting";
		return path;
	}

	public void SaveSetting() 
	{
		try
		{
			string json = JsonUtility.ToJson(this);
			File.WriteAllText(SettingFile(), json);
		}
		catch(Exception e)
		{
			Debug.Log (e);
		}
	}

	/// <summary>
	/// If the file is missing or unreadable, every field keeps its default; in particular Language
	/// stays empty. The finally block trims Language in both cases.
	/// </summary>
	public void LoadSetting()
	{
		try
		{
			string json = File.ReadAllText(SettingFile());
			GameSetting tmpVal=JsonUtility.FromJson<GameSetting>(json);
			MaxLevel=tmpVal.MaxLevel;
			IsLevel=tmpVal.IsLevel;
			IsLevelFinish=tmpVal.IsLevelFinish;
			IsLevelStar1=tmpVal.IsLevelStar1;
			IsLevelStar2=tmpVal.IsLevelStar2;
			IsLevelStar3=tmpVal.IsLevelStar3;
			IsSound=tmpVal.IsSound;
			Language=tmpVal.Language;

		}
		catch(Exception e)
		{
			Debug.Log (e);
		}
		finally
		{
		Language=Language.Trim ();
		}
	}
	/// <summary>
	/// Saves immediately, so the unlock survives a restart.
	/// </summary>
	public void SetLevelActive(int pLevelNum)
	{
		IsLevel[pLevelNum - 1] = true;
		SaveSetting ();
	}
	/// <summary>
	/// An index outside the 100-entry array is caught and reported as locked, so level 101 gives
	/// false.
	/// </summary>
	public bool isLevelActive(int pLevelNum)
	{
		if (pLevelNum == 1) {
			return true;
		}

		try{
			return IsLevel [pLevelNum - 1];
		}
		catch(Exception e)
		
		{
			Debug.Log (e);
			return false;
		}
	
	}
	public bool isLevelFinish(int pLevelNum)
	{
		if (pLevelNum == 1) {
			return true;
		}
		try{
			return IsLevelFinish [pLevelNum - 1];
		}
		catch(Exception e)

		{
			Debug.Log (e);
			return false;
		}

	}

	/// <summary>
	/// Star numbers 1 to 3 pick their array. Any other star number, or a level out of range,
	/// returns false.
	/// </summary>
	public bool isStar(int pLevelNum,int pStarNum)
	{
		try{
			if(pStarNum==1 && IsLevelStar1[pLevelNum - 1])
			{
				return true;
			}
			else if(pStarNum==2 && IsLevelStar2[pLevelNum - 1])
			{
				return true;
			}
			else if(pStarNum==3 &&IsLevelStar3[pLevelNum - 1])
			{
				return true;
			}
		}
		catch(Exception e)
		
		{
			Debug.Log (e);
		}
			return false;
	}
}
