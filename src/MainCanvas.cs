/*
 * Exposes the most recently awakened canvas, and its lostScript, through the static Main.
 */
using UnityEngine;

public class MainCanvas : MonoBehaviour
{
	public static MainCanvas Main;

	public LostScript lostScript;

	private void Awake()
	{
		Main = this;
	}
}
