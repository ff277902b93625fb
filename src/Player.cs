/*
 * Networked player that takes a random spawn point, shows its synced name and color on its
 * renderer and label, and reports its health as a fraction. Start also registers the player with
 * the camera and the player display.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class Player : NetworkBehaviour
{
	public Renderer materialToColor;
	public Text playerNameText;
	[SyncVar(hook = "HookPlayerNameChanged")][HideInInspector] public string playerName;
	[SyncVar(hook = "HookPlayerColorChanged")][HideInInspector] public Color playerColor;
	[SyncVar] protected float health;
	protected float maxHealth = 100;
	
	// Use this for initialization
	protected void Start ()
	{
		GameObject[] availableSpawns = GameObject.FindGameObjectsWithTag ("Spawn");
		// Random.Range with integers excludes the upper bound, so any tagged spawn can be picked;
		// destroying it keeps later players off the same point.
		GameObject randomSpawn = availableSpawns [Random.Range (0, availableSpawns.Length)];
		Vector3 spawnPosition = randomSpawn.transform.position;
		Destroy (randomSpawn);
		transform.position = spawnPosition;
		
		health = maxHealth;
		CameraControl.inst.AddTarget (this.transform);
		UIPlayerDisplay.inst.DisplayPlayer (this);

	}

	public void SetupPlayerColorAndName(Color color, string name)
	{
		playerName = name;
		playerColor = color;
	}

	public float GetHealthValue()
	{
		// Returns health over maxHealth; for example, 50 of 100 gives 0.5.
		return health/maxHealth;
	}
	
	// Update is called once per frame
	protected void Update ()
	{
		materialToColor.material.color = playerColor;
		playerNameText.text = playerName;
	}

	protected void HookPlayerNameChanged(string newName)
	{
		playerName = newName;
		playerNameText.text = playerName;
	}
	
	protected void HookPlayerColorChanged(Color newColor)
	{
		playerColor = newColor;
		materialToColor.material.color = newColor;
	}
}
