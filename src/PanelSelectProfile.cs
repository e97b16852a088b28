/*
 * Empty MonoBehaviour: its Start and Update do nothing and it holds no state.
 */
using UnityEngine;

public class PanelSelectProfile : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
}
