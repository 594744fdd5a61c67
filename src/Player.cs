using UnityEngine;

/// <summary>
/// Player hero controller. The sign of localScale.x is used as its facing: knockback, thrown props
/// and wall shots all read it.
/// </summary>
public class Player : MonoBehaviour {

    #region VARIAVEIS

    public Rigidbody2D capsule;
    [HideInInspector]
    public Transform selectedTarget;
    public Transform alvo;
    public Transform jumpInfo;
    private Radar radar;
    public float distanceToAutoAim = 10;
    public float distanceToHook = 7;
    private Rigidbody2D rd;
    private Transform tr;
    private Animator an;

    public Transform verificaChao, verificaParede, verificaAgua;
    private DustEffect dustEffect;

    private bool estaAndando, estaNoChao, estaNaParede, estaNaAgua, estaSubmerso, estaNoAr;
    [HideInInspector]
    public bool estaVivo, viradoParaDireita;
    private bool puloDuplo, puloTriplo;
    [HideInInspector]
    public float axis;
    private float axisY;
    private bool tomouDano;
    private float delayTime;
    private bool dash;
    [HideInInspector]
    public float add_Velocidade;
    public bool ativarDash = true;
    public float velocidade;
    public float forcaPulo;
    public float raioValidaChao;
    public float raioValidaParede, raioValidaAgua;
    public LayerMask solido;
    [Tooltip("O Player vai atirar?")]
    public bool atirar;
    private float shootCooldown;
    private bool fireDown;
    [Tooltip("Posicão do tranform na arma do Lent.")]
    public Transform spawnBullet, spawnCapsule;
    public GameObject brokenHeart, fonesObject;
    public Rigidbody2D fonesPrefab;
    public Transform spawnFones;
    public GameObject plugue, bolhas;
    private GameObject plugueClone;
    private Transform selectedGancho;
    private bool pularDoGancho;
    private bool dustChao, velDustActive;
    private bool dashPorAndroid;
    private bool walleffect;

    [HideInInspector]
    public bool invencivel, stop, naCorda;

    public Rigidbody2D vidaSpawner;

    public GameObject restartLevel;

    float vidaextracooldown;

    private ManagerScript manager;
    private AudioManager audioEffects;
    private ShotBox shot;
    private LentFollow lent;

    #endregion

    // Use this for initialization
    void Start() {

        //Pesquisar Componentes
        rd = GetComponent<Rigidbody2D>();
        tr = GetComponent<Transform>();
        an = GetComponent<Animator>();
        audioEffects = FindObjectOfType<AudioManager>();
        dustEffect = GetComponent<DustEffect>();
        manager = FindObjectOfType<ManagerScript>();
        radar = GetComponentInChildren<Radar>();
        shot = FindObjectOfType<ShotBox>();
        lent = FindObjectOfType<LentFollow>();

        //Determina o estado incial dos parametros
        estaVivo = true;
        viradoParaDireita = true;

        //Serve para salvar o estado do Player na fase, utilizado ao restartar quando invencivel.
        if(Save.restartPoint != Vector3.zero) {
            transform.position = Save.restartPoint;
        }
    }

    void Update() {

        //Verificar se o Player está no chão e a uma parede, com base na distância gerada no PhysicsCircle.
        estaNoChao = Physics2D.OverlapCircle(verificaChao.position, raioValidaChao, solido);
        estaNaParede = Physics2D.OverlapCircle(verificaParede.position, raioValidaParede, solido);
        estaSubmerso = Physics2D.OverlapCircle(verificaAgua.position, raioValidaAgua, solido);

        //Controlador de tempo entre os tiros.
        if (shootCooldown > 0) {
            shootCooldown -= Time.deltaTime;
        }
        // A Fire1 press is kept for the next physics step, which may not come in this frame.
        if (Input.GetButtonDown("Fire1")) fireDown = true;

        //Controladror de tempo de Dash.
        if (delayTime > 0) {
            delayTime -= Time.deltaTime;
        }

        //Controlador de tempo de Life Spawner;
        if (vidaextracooldown > 0) {
            vidaextracooldown -= Time.deltaTime;
        }

        //Se o Alvo não estiver preenchido, resetar o BATERANG
        if (selectedTarget != null) {
            // With no target, the aim marker is parked far off-screen at (-1000, -1000) rather
            // than disabled.
            alvo.position = selectedTarget.position;
        } else if (selectedTarget == null) {
            alvo.position = new Vector3(-1000, -1000, 1);
        }

        //Se o Alvo não estiver preenchido, resetar o Jump
        if (selectedGancho != null) {
            jumpInfo.position = selectedGancho.position;
        } else if (selectedGancho == null) {
            jumpInfo.position = new Vector3(-1000, -1000, 1);
        }

        //Busterpost que ativa o spawn de vida.
        if(manager.bustervidaextra && vidaextracooldown <= 0) {
            // HeartSpawner resets vidaextracooldown to 10, so an active buster drops one heart
            // every 10 seconds.
            HeartSpawner();
        }

        //Retorna a váriavel do axis para 0, serve para não funcionar o movimentro.
        if (stop) {
            // The timers above keep running while stopped. Clearing input here stops FixedUpdate
            // from reusing a stale axis or dash.
            selectedTarget = null;
            axis = 0;
            estaAndando = false;
            dash = false;
            return;
        }

        //Comando que realizar a função de pulo.
        if (Input.GetButtonDown("Jump") || AndroidComandos.actionButton.pressed) {
            // Jump is read here rather than in FixedUpdate because GetButtonDown is only true
            // during the frame the button went down.
            Jump();
        }
        
    }

    void FixedUpdate () {

        // The kept Fire1 press counts in this physics step only.
        bool tiro = fireDown;
        fireDown = false;

        //Se não estiver vivo, não realizar as demais instruções
        if (!estaVivo)
            return;

        //Atira sozinho no alvo com o buster online de tiro automático.
        if (manager.busterautoshot && selectedTarget != null && atirar)
            Fire();

        //Realiza os tiros quando ativadas as mecanicas
        if (manager.busterclique || manager.clique) {

            // Hold-to-fire mode: Fire repeats while the button is held, paced by shootCooldown.
            if (Input.GetButton("Fire1") || AndroidComandos.jumpButton.pressed) {
                if (atirar)
                    Fire();
            }

        } else {

            if (tiro || AndroidComandos.jumpButton.pressed) {
                if (atirar)
                    Fire();
            }

        }

        //Ativa o som de parede
        if (estaNaParede && !estaNoChao) {
            if(rd.velocity.y < 0) {
                dustEffect.Create("Wall");
                if (!audioEffects.Playing("Wall"))
                    audioEffects.Play("Wall");
            }
        }

        //Desativa o som de parede
        if(!estaNaParede || (estaNaParede && rd.velocity.y >= 0)) {
            // Any exception from the audio lookup is swallowed so the physics step carries on.
            try {
                if (audioEffects.Playing("Wall"))
                    audioEffects.Stop("Wall");
            } catch { }
        }

        //Ativa o BustVelAtivado
        if (rd.velocity.y < -dustEffect.velocidadeDust) {
            // The flag latches on a fast fall and is only cleared after landing, which plays the
            // dust and the "Fall" sound once.
            velDustActive = true;
        }

        //Ativa o BustVelAtivado no DASH e entra na água.
        if(dash && estaNaAgua){
            velDustActive = true;
        }

        //SE estiver ou ouver uma colisão com o chão e bustvelAtivado for true.
        if(estaNoChao && velDustActive) {
            try {
                dustEffect.Create("Fall");
                audioEffects.Play("Fall");
            } catch { }
            velDustActive = false;
        }

        
        //Ativa as bolhas da boca;
        if(estaNaAgua && estaSubmerso) {
            bolhas.SetActive(true);
        } else {
            bolhas.SetActive(false);
        }

        //Chama a função de animação
        Animations();

        //Verificação de ações
        if (estaNoChao) {

            //Verificador que ativa o puloDuplo ao ganhar item do popup.
            if(puloDuplo || puloTriplo) {
                // Touching ground restores all air jumps.
                puloDuplo = false;
                puloTriplo = false;
            }
        }
        
        //Ordenador de Moviemnto!
        if (stop || naCorda)
            return;
        else {

            //Move o Personagem se não tiver tomado dano.
            if (!tomouDano) {

                // Dash runs before Moviments so a dash started this step already drives the
                // velocity below.
                if (ativarDash) {
                    Dash();
                }

                Moviments();
            }
                
        }
}

    private void OnTriggerEnter2D(Collider2D col) {

        //Recebe um dano se encostar em qualquer inimigos ou damage.
        if (col.tag == "Inimigos" || col.tag == "Damage") {
            if (!stop)
                TakeDamage(1);
        }

        //Morre instaltaneamente após tocar os espinhos.
        if (col.tag == "Espinhos") {
            if (!stop) {
                axis = 0;
                rd.velocity = Vector2.zero;
                // The knockback points away from the facing. Example: localScale.x = 1 gives an
                // impulse of (-6, 8).
                rd.AddForce(new Vector2(6 * -tr.localScale.x, 8), ForceMode2D.Impulse);
                // Life is forced to zero before Die so the manager shows the player dead.
                manager.currentVida = 0;
                Die();
            }
        }

        //SETA O PLAYER E O LENT EM PLATAFORMAS MOVEIS
        if (col.tag == "PlataformaMovel") {
            // Parenting makes the player and Lent ride the platform. OnTriggerExit2D undoes it.
            transform.SetParent(col.transform);
            lent.gameObject.transform.SetParent(col.transform);
        }

        //Verifica se o player está em uma área de água.
        if(col.tag == "Agua") {
            estaNaAgua = true;
            // The splash sound plays only when entering the water, not when already under the
            // surface.
            if (!estaSubmerso)
                audioEffects.Play("Agua");
        }

        //Verifica se o player está em uma área de ar.
        if(col.tag == "Ar") {
            estaNoAr = true;
        }

    }

    private void OnTriggerExit2D(Collider2D col) {
        if (col.tag == "PlataformaMovel") {
            transform.SetParent(null);
            lent.gameObject.transform.SetParent(null);
        }

        //Reseta se está na água.
        if (col.tag == "Agua") {
            estaNaAgua = false;
        }

        //Reseta se está em uma área de ar.
        if (col.tag == "Ar") {
            estaNoAr = false;
        }
    }
    
    #region LIFE

    //Tomar dano do tipo quantidade passada na função.
    public void TakeDamage(int damage) {

        //Se invencivel for marcado, o player é imune
        if (invencivel)
            return;

        //Se estiver tomando dano ou morto, o player é imune.
        if (tomouDano || !estaVivo)
            return;

        //Som de descarregamento da vida.
        audioEffects.Play("MaineDamage");
        //Ativa o efeito de coração quebrado.
        brokenHeart.SetActive(true);

        //Realiza o dano no manager
        tomouDano = true;
        // tomouDano is set before the knockback. Until TerminouDano runs 0.5 s later, further hits
        // are ignored and FixedUpdate skips movement.
        manager.currentVida -= damage;

        //Realiza o tranco do personagem.
        axis = 0;
        rd.velocity = Vector2.zero;
        rd.AddForce(new Vector2(6 * -tr.localScale.x, 8), ForceMode2D.Impulse);
        Invoke("TerminouDano", 0.5f);

        //Caso a vida atinja 0, o plyaer vai morrer.
        if(manager.currentVida == 0) {
            // Only an exact zero calls Die; a result below zero does not.
            Die();
        }

    }

    //Finaliza o método de dano.
    void TerminouDano() {
        tomouDano = false;
    }

    //Método de morte, desativa os comandos do player e gera efeitos.
    private void Die() {

        //Anunciar que o player morreu.
        stop = true;
        estaVivo = false;
        an.SetBool("Morrendo", true);

        // Ending the dash restores the collider and the global layer collision a ninja dash may
        // have switched off.
        DashExit();

        fonesObject.SetActive(false);
        Rigidbody2D clone = Instantiate(fonesPrefab, spawnFones.position, Quaternion.identity);
        // The headphones prop is thrown against the facing. Example: localScale.x = 1 gives (-7,
        // 10).
        clone.AddForce(new Vector2(-tr.localScale.x * 7, 10), ForceMode2D.Impulse);

        audioEffects.Play("MaineDamage");

        // Invoke counts scaled time.
        Invoke("Slow", 1.5f);

    }

    //Chamado ao restartar a fase.
    public void Renascer() {

        stop = false;
        estaVivo = true;

        an.SetBool("Morrendo", false);
        fonesObject.SetActive(true);
        // This undoes the 0.7 time scale set by Slow.
        Time.timeScale = 1;

    }

    //Ativa o Slow Motion e mostra o reinício da fase.
    void Slow() { 

        Time.timeScale = 0.7f;
        restartLevel.SetActive(true);

    }

    #endregion

    #region MOVIMENT

    //Determina o movimento geral do PLayer
    void Moviments() {

        //Realiza a movimentação do personagem com base no Axis
        if (Input.GetAxisRaw("Horizontal") != 0 || Input.GetAxisRaw("Vertical") != 0) {

            //Realiza a movimentação atravéz do teclado
            axis = Input.GetAxisRaw("Horizontal");

            //Realiza a movimentação vertical na água e no dash, atravéz do teclado
            if (estaNaAgua || estaNoAr || dash || pularDoGancho) {
                // Vertical input only counts in water, in an air zone, while dashing or while
                // hooked. Elsewhere it is zeroed so gravity alone acts.
                axisY = Input.GetAxisRaw("Vertical");
            } else {
                axisY = 0;
            }

        } else {

            //Realiza a movimentação vertical na água e no dash, atravéz do joystick
            if (estaNaAgua || estaNoAr || dash || pularDoGancho) {
                // Joystick input beyond Save.sensitivity snaps to full speed, and smaller tilts
                // pass through as analog. Example: with sensitivity 0.5, a tilt of 0.7 gives 1 and
                // a tilt of 0.3 gives 0.3.
                axisY = AndroidComandos.joystick.Vertical;

                //Realiza a movimentação atravéz do joystick
                if (AndroidComandos.joystick.Horizontal > Save.sensitivity)
                    axis = 1;
                else {
                    if (AndroidComandos.joystick.Horizontal < -Save.sensitivity)
                        axis = -1;
                    else
                        axis = AndroidComandos.joystick.Horizontal;
                }

            } else {
                axisY = 0;

                //Realiza a movimentação atravéz do joystick
                if (AndroidComandos.joystick.Horizontal > Save.sensitivity)
                    axis = 1;
                else {
                    if (AndroidComandos.joystick.Horizontal < -Save.sensitivity)
                        axis = -1;
                    else
                        axis = AndroidComandos.joystick.Horizontal;
                }

            }

        }

        //Anda sozinho para a direita com o buster online de corrida automática.
        if (manager.busterautorun && axis == 0)
            axis = 1;

        //Diminui a velocidade em 2 na água
        if (estaNaAgua)
            add_Velocidade = -2;
        else if (!pularDoGancho && add_Velocidade < 0)
            add_Velocidade = 0;
        
        //Realiza a movimentação no chão e no ar.
        if (estaAndando && !dash) {
            // estaAndando still holds last step's value, so the first step of input does not set
            // velocity yet. axisY adds to the current vertical speed every step rather than
            // replacing it.
            rd.velocity = new Vector2(axis * (velocidade + add_Velocidade), rd.velocity.y + axisY);
        }

        //Realiza a movimentação no dash de acordo se o mesmo está dentro da água, ou no ar.
        if (estaSubmerso) {
            if (dash) {
                // A submerged dash uses the analog axes at double speed in both directions.
                rd.velocity = new Vector2(axis * velocidade * 2, axisY * velocidade * 2);
            }
        } else {
            // Out of water, horizontal dash input uses a 0.2 dead zone and snaps to -1, 0 or 1.
            // Vertical speed is about 1.33x. Example: velocidade 5 gives 10 horizontal and 6.67
            // vertical.
            int dashAxis = axis > 0.2f ? 1 : axis < -0.2f ? -1 : 0;
            if (dash) {
                rd.velocity = new Vector2(dashAxis * velocidade * 2, axisY * velocidade * 2/1.5f);
            }
        }

        //Determina que está andando por conta da movimentação.
        estaAndando = Mathf.Abs(axis) > 0f || Mathf.Abs(axisY) > 0f;
        
        //Realiza o Flip, ou seja, vira o PLayer para o lado determinado.
        if ((axis > 0 && !viradoParaDireita) || (axis < 0 && viradoParaDireita)) {
            // Flip only happens on a sign change, so zero input keeps the current facing.
            Flip();
        }
    }
    #endregion

    #region JUMP

    void Jump() {

        //Pula da corda
        if (naCorda && delayTime <= 0) {
            // delayTime is shared with the dash timer. A rope jump blocks another rope jump for
            // 0.7 s.
            ForceJump();
            delayTime = 0.7f;
        }

        //Pula no chão
        if (estaNoChao) {

            if (estaSubmerso && estaNaAgua) {
                // A submerged ground jump uses an impulse of forcaPulo - 10.
                rd.AddForce(new Vector2(0, forcaPulo - 10), ForceMode2D.Impulse);
            } else {
                ForceJump();
            }

            dustEffect.Create("Jump");
        }
        
        //Realiza os puloas no ar e na parede
        if (!estaNoChao) {

            //Pula na parede
            if (estaNaParede && !estaNaAgua) {
                // Zeroing velocity first makes the wall jump the same height however fast the
                // player was falling.
                rd.velocity = Vector2.zero;
                rd.AddForce(new Vector2(0, forcaPulo), ForceMode2D.Impulse);
                audioEffects.Play("MaineJump3");
                SaveQuests.QuestAdd("JumpWall", 1);
                dustEffect.Create("Jump");
            }

            //Demais saltos, desde que não esteja em um gancho
            else if (!estaNaAgua && !estaNaParede && !puloDuplo && !pularDoGancho && !naCorda && selectedGancho == null) {
                rd.AddForce(new Vector2(0, forcaPulo - 12), ForceMode2D.Impulse);

                //Realiza o efeito sonoro dos 3 primeiros pulos
                int sounds = Random.Range(1, 5);

                if (sounds == 4)
                    audioEffects.Play("Mainehehe");
                else
                    audioEffects.Play("MaineJump" + sounds);

                SaveQuests.QuestAdd("DualJump", 1);

                //Permite que seja realizado o PULO DUPLO apenas com a ativação do puloDuplo
                if (manager.puloDuplo) {
                    if (puloTriplo) {
                        puloDuplo = true;
                    }
                    puloTriplo = true;
                } else {
                    puloDuplo = true;
                }

            }

            //Realiza a ação caso o player esteja preso no gancho.
            if (pularDoGancho) {

                // Holding down (axisY at or below -0.5) releases the hook without the upward
                // impulse.
                if(axisY > -0.5)
                    rd.AddForce(new Vector2(0, forcaPulo), ForceMode2D.Impulse);

                // plugueClone is always set together with pularDoGancho in ForcePlugueGancho.
                plugueClone.GetComponent<Plugue>().Desfazer();
                pularDoGancho = false;
                puloDuplo = false;
                audioEffects.Play("MaineJump3");
            }

            //Realiza o comando enraízado caso não esteja preso no gancho.
            else if (!naCorda && !estaNoChao) {
                ForcePlugueGancho();
            }

        }

        // The Android button is cleared so one tap gives exactly one jump.
        AndroidComandos.actionButton.pressed = false;
    }

    void Normalize() {
        stop = false;
    }

    //Força a ativação do Plugue
    public void ForcePlugueGancho() {
        // With no hook in range this does nothing.
        if (selectedGancho != null) {
            plugueClone = Instantiate(plugue, spawnFones.transform.position, Quaternion.identity);
            plugueClone.GetComponent<Plugue>().target = selectedGancho;
            pularDoGancho = true;
            audioEffects.Play("Gancho");
            SaveQuests.QuestAdd("Gancho", 1);
        }
    }

    //Força o PLayer a pular para cima.
    public void ForceJump() {

        //Realiza o pulo e aciona um dos sons aleatórios.
        rd.AddForce(new Vector2(0, forcaPulo), ForceMode2D.Impulse);
        // This is 1 or 2, because the upper bound is excluded.
        int jumpSound = Random.Range(1, 3);
        audioEffects.Play("MaineJump" + jumpSound);
        SaveQuests.QuestAdd("Jump", 1);
    }
    #endregion

    #region GANCHO
    //Utilizado para definir o gancho mais próximo.
    public void DefinirGancho() {

        // The search picks the nearest hook within distanceToHook, inclusive. Null entries are
        // skipped, the first of equal distances wins, and the result is null when none is in
        // range.
        float menorDistancia = distanceToHook;
        selectedGancho = null;

        for (int i = 0; i < radar.ganchos.Length; i++) {
            if (radar.ganchos[i] != null) {
                float distanciaDaVez = Vector3.Distance(transform.position,
                    radar.ganchos[i].transform.position);
                if (distanciaDaVez <= menorDistancia) {
                    menorDistancia = distanciaDaVez;
                    selectedGancho = radar.ganchos[i].transform;
                }
            }
        }

    }
    #endregion

    #region ALVO

    //Utilizado para definir o alvo mais próximo.
    public void DefinirAlvo() {

        // The search picks the nearest enemy within distanceToAutoAim, by the same rules as
        // DefinirGancho.
        float menorDistancia = distanceToAutoAim;
        selectedTarget = null;

        for (int i = 0; i < radar.enemies.Length; i++) {
            if (radar.enemies[i] != null) {
                float distanciaDaVez = Vector3.Distance(transform.position,
                    radar.enemies[i].transform.position);
                if (distanciaDaVez <= menorDistancia) {
                    menorDistancia = distanciaDaVez;
                    selectedTarget = radar.enemies[i].transform;
                }
            }
        }

    }

    void Flip() {
        viradoParaDireita = !viradoParaDireita;
        // Negating scale.x mirrors the sprite and also flips the facing sign read elsewhere.
        tr.localScale = new Vector2(-tr.localScale.x, tr.localScale.y);

        if (estaNoChao) {
            dustEffect.Create("Flip");
        }
        
        //Cria o efeito de Flip caso o player esteja em uma colisão com a parede.
        if (estaNaParede && !estaNoChao) {
            dustEffect.Create("Flip na Parede");
        }
    }

    #endregion

    #region BATERANG
    void Fire() {

        if (shootCooldown <= 0) {

            //verifica se há um alvo
            if (selectedTarget != null) {

                //Se sem balas, ativar a reclibragem
                if (manager.semBalas) {
                    // With no bullets, pressing fire recharges instead of shooting, and no bullet
                    // is spent.
                    manager.RechargeBullet();
                    return;
                } else if (!manager.busterinfinity) {
                    manager.balas--;
                }

                //Ativa o som de tiro

                audioEffects.Play("Shot" + shot.selectBullet.type);

                //Dispara o BATERANG
                SaveQuests.QuestAdd("Shot", 1);
                SaveQuests.QuestAdd("Shot" + shot.selectBullet.type, 1);

                if (estaNaParede && !estaNoChao) {

                    GameObject cloneBat = Instantiate(shot.selectBullet.shot, spawnBullet.position, Quaternion.identity);

                    // On a wall the shot is moved half of localScale.x against the facing and
                    // mirrored. Example: scale.x 1 moves it 0.5 to the left and gives the shot a
                    // scale.x of -1.
                    cloneBat.transform.position = new Vector3(cloneBat.transform.position.x - tr.localScale.x / 2,
                        cloneBat.transform.position.y, cloneBat.transform.position.z);

                    cloneBat.transform.localScale = new Vector3(-tr.localScale.x, tr.localScale.y, tr.localScale.z);

                    //Determina a distancia de retorno considerando que o player está atirando na parede próximo a ele.
                    cloneBat.GetComponent<Bullet>().target = selectedTarget.transform.position;

                } else {

                    //Gera um BATERANG e define a distancia de retorno.
                    GameObject cloneBat = Instantiate(shot.selectBullet.shot, spawnBullet.position, Quaternion.identity);
                    cloneBat.GetComponent<Bullet>().target = selectedTarget.transform.position;

                }


                //Determina o intervalo até o próximo tiro
                shootCooldown = manager.framerate;

                //Realiza a destração não clicável
                if (!manager.busterclique && !manager.clique) {
                    // In single-press mode the Android button is cleared so holding it does not
                    // fire again.
                    AndroidComandos.jumpButton.pressed = false;
                } else if (manager.busterclique || manager.clique) {
                    //adiciona um tempo para o clique
                    shootCooldown += 0.05f;
                }

            } else if (selectedTarget == null) {
                manager.RechargeBullet();
            }

        }
    }
    #endregion

    //Gera uma cápsula com impulso aleatório
    private void CapsuleSpawner() {
        // Integer Random.Range gives an x impulse of -5 to 4, a y impulse of 0 to 9 and a rotation
        // of 0 to 359 degrees.
        Rigidbody2D clonecapsule = Instantiate(capsule, spawnCapsule.position, Quaternion.identity);
        clonecapsule.AddForce(new Vector2(Random.Range(-5, 5), Random.Range(0, 10)), ForceMode2D.Impulse);
        clonecapsule.transform.Rotate(new Vector3(0, 0, Random.Range(0, 360)));
    }

    //Gera uma vida extra com impulso aleatório
    private void HeartSpawner() {
        Rigidbody2D clonecapsule = Instantiate(vidaSpawner, spawnCapsule.position, Quaternion.identity);
        // This gives an x impulse of -15 to 14 and a y impulse of 10 to 19. The 10 s cooldown
        // limits the rate.
        clonecapsule.AddForce(new Vector2(Random.Range(-15, 15), Random.Range(10, 20)), ForceMode2D.Impulse);
        clonecapsule.transform.Rotate(new Vector3(0, 0, Random.Range(0, 360)));
        vidaextracooldown = 10;
    }

    #region DASH

    //Implementa as funções do Dash
    private void Dash() {

        //Se Fire2 ou o botão do Android for pressionado, ativa o DASH
        if (AndroidComandos.dashButton.pressed || Input.GetButton("Fire2")) {
            // A dash needs movement input, no wall contact unless in water, and a finished
            // DashDelay cooldown.
            if (!dash) {

                //Realiza dash apenas se estiver em movimento
                if(axis != 0 || axisY != 0) {

                    //verifica se o player não está em uma parede
                    if (!estaNaParede || estaNaAgua) {

                        //Realiza a execução após ativar alguns itens caso o cooldown esteja finalizado
                        if (!DashDelay.isCooldown) {
                            audioEffects.Play("MaineDash");

                            //Registra que foi realizado a quest de Dash
                            SaveQuests.QuestAdd("Dash", 1);

                            /*
                             * Verifica se o DASH foi ativado pelo bonsuto do Android,
                             * caso sim, ele detecta ao soltar para finalizar o Dash
                             */
                            dashPorAndroid = AndroidComandos.dashButton.pressed;

                            //Determina o tempo de Dash
                            delayTime = manager.dashPressTime;
                            dash = true;

                            //Realiza o efeito do vento.
                            dustEffect.Create("Dash");

                            //Ativa os itens correspondentes ao nível do dash.
                            if (manager.dashninja >= 1) {
                                GetComponent<CapsuleCollider2D>().enabled = false;
                            }

                            if (manager.dashninja >= 2) {
                                // IgnoreLayerCollision applies to the two layers across the whole
                                // scene, which is why DashExit must restore it.
                                Physics2D.IgnoreLayerCollision(20, 11);
                            }
                        }

                    }

                }

            }
        }

        //Finaliza o Dash no Android após detectar o clique.
        if (dashPorAndroid) {
            if (!AndroidComandos.dashButton.pressed && dash) {
                DashExit();
            }
        }

        //Finaliza o Dash no PC após detectar o clique.
        else {
            if (!Input.GetButton("Fire2") && dash) {
                DashExit();
            }
            
        }

        //Finaliza o Dash após o tempo determinado.
        if (delayTime <= 0 && dash) {
            // A dash ends when its time runs out, even if the button is still held.
            DashExit();
        }
    }

    //Usado para desativar os efeitos do DASH
    private void DashExit() {

        //Desativa o DASH no adnroid e no PC
        dashPorAndroid = false;
        dash = false;
        // A negative value stops the timer in Update and lets the rope jump check pass.
        delayTime = -1;

        //Inicia o cooldown do Dash
        DashDelay.isCooldown = true;
        AndroidComandos.dashButton.pressed = false;

        //Determina a colisão humana e com particula, caso o item Ninja esteja ativo para os itens.
        GetComponent<CapsuleCollider2D>().enabled = true;
        Physics2D.IgnoreLayerCollision(20, 11, false);
    }

    #endregion

    #region ANIMATIONS

    //Controlador de animação do personagem.
    void Animations() {

        //Transição do PARADO/ANDANDO
        an.SetBool("Andando", (estaNoChao && estaAndando && !estaNaAgua));

        //Transição do PARADO/ANDANDO/PULANDO
        an.SetBool("Pulando", !estaNoChao && !estaNaAgua);

        //Transição do PARADO/ANDANDO/PULANDO/QUEDA
        if(!estaNaParede)
            an.SetFloat("VelVertical", rd.velocity.y);

        //Transição do PARADO/ANDANDO/PULANDO/QUEDA/DASH
        an.SetBool("Dash", dash && !estaNoAr);

        //Transição do PARADO NA ÁGUA/NADANDO
        an.SetBool("Boiando", estaNaAgua);
        an.SetBool("Nadando", (estaNaAgua && estaAndando));
    }

    #endregion

    //Preview dos raios de colisão
    private void OnDrawGizmosSelected() {

        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(verificaChao.position, raioValidaChao);
        Gizmos.DrawWireSphere(verificaParede.position, raioValidaParede);
        Gizmos.DrawWireSphere(verificaAgua.position, raioValidaAgua);
    } 
} 
