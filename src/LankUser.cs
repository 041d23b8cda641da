using UnityEngine;

/// <summary>
/// Holds the label references for one ranking row: rank, name and score.
/// </summary>
public class LankUser : MonoBehaviour
{
	public UILabel m_lank;
	public UILabel m_name;
	public UILabel m_score;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
