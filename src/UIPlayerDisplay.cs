/*
 * Static instance that hands each new player to the first free one of four panels, then recomputes
 * the horizontal layout.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIPlayerDisplay : MonoBehaviour
{
	public static UIPlayerDisplay inst;
	public UIPlayerPanel[] panels = new UIPlayerPanel[4];
	
	protected void Awake()
	{
		inst = this;
	}
	
	public void DisplayPlayer(Player player)
	{
		// A fifth player finds no free panel and is not shown.
		for(int i = 0; i<4; i++)
		{
			if(!panels[i].HavePlayerToDisplay())
			{
				panels[i].DisplayPlayer(player);
				break;
			}
		}

		GetComponent<HorizontalLayoutGroup>().CalculateLayoutInputHorizontal();
		GetComponent<HorizontalLayoutGroup>().CalculateLayoutInputVertical();
	}
}
