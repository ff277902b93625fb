/*
 * One slot of the player display. It is hidden at start and shown when given a player, then each
 * frame copies that player's health fraction, color and name into its widgets.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIPlayerPanel : MonoBehaviour
{
	protected Player playerToDisplay;
	public Slider healthSlider;
	public Image fillColor;
	public Text playerName;

	protected void Start()
	{
		gameObject.SetActive(false);
	}
	
	public void DisplayPlayer(Player player)
	{
		this.gameObject.SetActive(true);
		playerToDisplay = player;
	}
	
	// Update is called once per frame
	protected void Update ()
	{
		healthSlider.value = playerToDisplay.GetHealthValue();
		fillColor.color = playerToDisplay.playerColor;
		playerName.text = playerToDisplay.playerName;
	}
	
	public bool HavePlayerToDisplay()
	{
		// A null player marks this panel as free for UIPlayerDisplay.
		return playerToDisplay != null;
	}
}
