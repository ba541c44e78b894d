using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Click targets, one per scene. Each body is empty, so calling one changes nothing.
/// </summary>
public class LoadSceneOnClick : MonoBehaviour
{
	public void LoadScene1 ()
	{
	}

	public void LoadScene2 ()
	{
	}

	public void LoadScene3 ()
	{
	}

	public void LoadScene4 ()
	{
	}

	public void LoadScene5 ()
	{
	}

	public void LoadScene6 ()
	{
		
	}

	public void LoadScene7 ()
	{
	}

	public void LoadScene8 ()
	{
	}

	public void LoadScene9 ()
	{
		
	}

	public void LoadScene10 ()
	{
	}

	public void LoadScene11 ()
	{
		
	}

	public void LoadScene12 ()
	{
	}

	public void LoadScene13 ()
	{
		
	}

	public void LoadScene14 ()
	{	
	}

	public void LoadScene15 ()
	{
	}
}
