using UnityEngine;

/// <summary>
/// Grapple hook projectile. It drives the player's SpringJoint2D while it exists.
/// </summary>
public class Plugue : MonoBehaviour {

    [HideInInspector]
    public Transform target;
    Transform player;
    private Animator anim;
    private SpringJoint2D spring;
    private LineRenderer line;
    bool plugado;

	// Use this for initialization
	void Start () {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        anim = GetComponent<Animator>();
        spring = player.GetComponent<SpringJoint2D>();
        // Collision through the spring stays on until Desfazer turns it off.
        spring.enableCollision = true;
        line = GetComponent<LineRenderer>();
	}
	
	// Update is called once per frame
	void Update () {

        //Faz o gancho rotacionar
        transform.right = -player.transform.position + transform.position;

        //Ataca o Gancho no alvo
        transform.position = Vector2.MoveTowards(transform.position, new Vector2(target.position.x, target.position.y), 40f * Time.deltaTime);

        //Faz a linha acompanhar a posição do gancho
        line.SetPosition(0, player.position);
        line.SetPosition(1, transform.position);

        //Ativa o gancho no Player
        spring.enabled = true;
        // The spring is enabled and re-anchored every frame while the hook flies.
        spring.connectedAnchor = new Vector2(target.position.x, target.position.y);

        //Fixa o gancho no Player
        if(transform.position == target.position && plugado == false) {
            player.GetComponent<Player>().add_Velocidade = 6;
            target.gameObject.GetComponentInChildren<SpriteRenderer>().enabled = false;
            anim.SetBool("Amarrado", true);
            plugado = true;
        }

	}

    public void Desfazer() {
        // This undoes the speed bonus and the hidden sprite, then frees the spring before the hook
        // is destroyed.
        player.GetComponent<Player>().add_Velocidade = 0;
        target.gameObject.GetComponentInChildren<SpriteRenderer>().enabled = true;
        spring.enabled = false;
        spring.enableCollision = false;
        // Stops this frame's Update from turning the spring back on before the destroy.
        enabled = false;
        Object.Destroy(gameObject);
    }
}
