using UnityEngine;

public class itemPickups : MonoBehaviour 
{

	public int amountToAdd;
	private pickType dropType;
	private GameObject newDrop;

	// Use this for initialization
	private void Start () {
	}

	// Create a new drop for the enemies (this part is done like this since its a was to instantiate
	// and add components in one line.
	public void createNewDrop(pickType newType)
	{
		dropType = newType;
		if (dropType == pickType.HEAL)
		{
			amountToAdd = 75;
		}
		if (dropType == pickType.AMMO)
		{
			amountToAdd = 50;
		}
	}
}
