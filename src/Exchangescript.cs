/*
 * Converts diamonds to gold at 15 gold each: plus adjusts the pending diamond count and ok applies
 * it to Manager.instance, after which the pending counts reset to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Exchangescript : MonoBehaviour {
	public int gold;
	public int diamond;
	public Text goldtext;
	public Text diamondtext;
	public Text goldnow;
	public Text diamondnow;
	
	void Start () {
	}

	void OnEnable()
	{
		gold = 0;
		diamond = 0;
		goldtext.text = "0";
		diamondtext.text = "0";
	}
	void Update () {

		
	}
	public void plus(int money)
	{
		// A step applies only if the result is 1 to 9999 and within owned diamonds; for example 2
		// pending plus 3 gives 5 diamonds and 75 gold.
		if (diamond+money > 0 && (diamond+money <= 9999) && diamond+money <= Manager.instance.diamond )
		{
			diamond+= money;

		}
		else
		{}

		diamondtext.text = diamond.ToString ();
		gold = diamond * 15;
		goldtext.text = gold.ToString ();

	}
	public void ok ()
	{
		if (diamond <= Manager.instance.diamond) 
		{
			Manager.instance.diamond -= diamond;
			Manager.instance.money += gold;
		
		}

		gold = 0;
		diamond = 0;
		goldtext.text = "0";
		diamondtext.text = "0";
		goldnow.text = Manager.instance.money.ToString ();
		diamondnow.text = Manager.instance.diamond.ToString ();
	}
}
