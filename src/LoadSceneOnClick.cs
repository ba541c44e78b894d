/*
 * Fifteen public handlers each pass their fixed number to SelectLevel, which only writes
 * PlayerPrefs and loads no scene itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Level-selection click targets, one per level. Each stores the level that the difficulty buttons
/// then load.
/// </summary>
public class LoadSceneOnClick : MonoBehaviour
{
	public void LoadScene1 ()
	{
		SelectLevel (1);
	}

	public void LoadScene2 ()
	{
		SelectLevel (2);
	}

	public void LoadScene3 ()
	{
		SelectLevel (3);
	}

	public void LoadScene4 ()
	{
		SelectLevel (4);
	}

	public void LoadScene5 ()
	{
		SelectLevel (5);
	}

	public void LoadScene6 ()
	{
		SelectLevel (6);
		
	}

	public void LoadScene7 ()
	{
		SelectLevel (7);
	}

	public void LoadScene8 ()
	{
		SelectLevel (8);
	}

	public void LoadScene9 ()
	{
		SelectLevel (9);
		
	}

	public void LoadScene10 ()
	{
		SelectLevel (10);
	}

	public void LoadScene11 ()
	{
		SelectLevel (11);
		
	}

	public void LoadScene12 ()
	{
		SelectLevel (12);
	}

	public void LoadScene13 ()
	{
		SelectLevel (13);
		
	}

	public void LoadScene14 ()
	{	
		SelectLevel (14);
	}

	public void LoadScene15 ()
	{
		SelectLevel (15);
	}

	/// <summary>
	/// For 12 it stores the int 12 under LevelSelected and the string "Level12" under LevelName;
	/// PointCollision reads LevelSelected to pick its level-specific cases.
	/// </summary>
	void SelectLevel (int level)
	{
		PlayerPrefs.SetInt ("LevelSelected", level);
		PlayerPrefs.SetString ("LevelName", "Level" + level);
	}
}
