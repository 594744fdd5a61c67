/*
 * Enemy shooter that fires at the player when within range on both axes, with a randomised
 * cooldown and an optional charge-up effect.
 */
using UnityEngine;

public class Atirador : MonoBehaviour
{
	public GameObject bullet;
	public Transform shotSpawner;
	public float timeToShot = 2.0f;
	public float distance = 12.0f;
	public GameObject charge;
	public bool useEffect = true;

	private float timeToShots;
	private Transform target;
	Enemy_Effect effect;

	void Start ()
	{
		target = GameObject.FindGameObjectWithTag("Player").transform;
		
		if(useEffect){
			effect = GetComponentInParent<Enemy_Effect>();
		}
	}

	void Update()
	{
		if (timeToShots > 0) {
			timeToShots -= Time.deltaTime;
		}
	}

	void FixedUpdate ()
	{
		float sub_x = calc_distance(transform.position.x, target.position.x);
		float sub_y = calc_distance(transform.position.y, target.position.y);
		
		// Range is checked per axis, so the firing area is a square of half-width distance around
		// the shooter.
		if (sub_x <= distance && sub_y <= distance) 
		{
			if(useEffect){
				//Se tiver congelado, não atira
				if(effect.status == "Ice"){ return; }
			}
			if (timeToShots <= 0) {
				if (charge != null) {
					Charge();
				} else {
					Fire();
				}

			}
		}
	}
	
	void Fire ()
	{
		FindObjectOfType<AudioManager>().Play("UgreShot2");
		// Next delay is random between half and double timeToShot, for example 1 to 4 seconds when
		// it is 2.
		timeToShots = Random.Range(timeToShot / 2, timeToShot * 2);
		Instantiate(bullet, shotSpawner.position, transform.rotation);
	}

	void Charge()
	{
		charge.SetActive(true);
		// Charge is re-enabled every step while the cooldown has expired; the shot only fires once
		// its particles have finished.
		if (charge.GetComponent<ParticleSystem>().isStopped) {
            charge.SetActive(false);
			Fire();
		}
	}

	float calc_distance(float x, float y) 
	{
		return Mathf.Abs(x - y);	//Absoluto
	}
}
