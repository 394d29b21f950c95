// Stand-in for the player component of the third-party first-person kit: Player and PlayerHealth
// read its hit points. The kit's movement, weapons and damage are not here.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
	public float hitPoints;
}
