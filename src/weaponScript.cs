/*
 * Holds a weapon's damage, rate of fire and spread, which stay zero until setStats fills them from
 * a weapType; the three read-only properties expose them to other code.
 */
using UnityEngine;

public class weaponScript : MonoBehaviour {

	// The stats of the weapon
	protected int damage;
	protected float rateOfFire;
	protected float spreadFactor;

	public float pRateOfFire {
		get{return rateOfFire;}
	}

	public int pDamage{
		get{return damage;}
	}

	public float eSpread {
		get{return spreadFactor;}
	}

	void Start () {

	}

	void Update () {

	}

	// Set weapon type
	public void setStats(weapType weaponType) {
		int			d;
		float		r, s;

		switch (weaponType) {
			case weapType.SEMI:
				d = 40;
				r = 0.75f;
				s = 2f;
			break;
			case weapType.LASE:
				d = 25;
				r = 0.25f;
				s = 4f;
			break;
			case weapType.GAUS:
				d = 50;
				r = 1f;
				s = 0f;
			break;
			case weapType.GREN:
				d = 5;
				r = 1f;
				s = 0f;
			break;
			case weapType.EPLS:
				d = 10;
				r = 2f;
				s = 0.5f;
			break;
			case weapType.EGRN:
				d = 25;
				r = 3f;
				s = 1.5f;
			break;
			case weapType.FISH:
				d = 100;
				r = 3f;
				s = 1.5f;
			break;
			// Runs only for a weapType value outside the seven named members, such as a cast
			// integer, and gives 25, 1 and 0.
			default:
				d = 25;
				r = 1f;
				s = 0f;
			break;
		}

		// The three fields are written together at the end, so a later setStats call replaces
		// every stat.
		damage = d;
		rateOfFire = r;
		spreadFactor = s;
	}
}
