/*
 * Drives the stage-select screen. On Start it reads the save file once per launch, then fills the
 * title, subtitle, description and picture from Save.fase. PlayGame and PlayGameOnline copy the
 * manager's fields into the statics and write the file before loading a scene, so progress is on
 * disk first. SetAnim toggles the Animator's Close flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


public class ModosDeJogo : MonoBehaviour {
	
    private Animator anim;
    public Text titulo;
    public Text subtitulo;
    public Text descricao;
    public Image imagem;
    public Sprite[] imagens;
    private ManagerScript manager;
    /// <summary>
    /// Static, so it stays true across scene loads and later menu visits for the rest of the
    /// launch.
    /// </summary>
    private static bool carregado;

    void Start()
    {
        manager = FindObjectOfType<ManagerScript>();
        anim = GetComponent<Animator>();
        // The file is read at the first menu of a launch; later menus keep the static values.
        if (!carregado)
        {
            carregado = true;
            // Only SerializationException is caught, which covers types SaveDataBinder refuses.
            // carregado is already set, so a failed read is not retried this launch.
            try
            {
                manager.LoadGeral();
            }
            catch (SerializationException)
            {
                Debug.Log("O save foi recusado.");
            }
        }
        DefinirTextos();
    }
	public void PlayGame ()
	{
		manager.SalvarDados();
		manager.SaveGeral();
		// The scene name is the title text that DefinirTextos set; if Save.fase matched no case,
		// the inspector's title text is used.
		SceneManager.LoadScene (titulo.text);
    }
    public void PlayGameOnline(string fase)
    { 
		manager.SalvarDados();
		manager.SaveGeral();
		SceneManager.LoadScene (fase);
    }
    public void DefinirTextos()
    {
        // imagens[0] is the fallback picture, and a matched phase replaces it only when its slot
        // is non-null; imagens must reach index 6 for "Fase 6". Bonus and extra names map back to
        // a main phase, so "Fase 7" shows the Fase 1 texts.
        imagem.sprite = imagens[0];
        if (Save.fase == "Fase 1" || Save.fase == "Fase 1_Bonus_1"|| Save.fase == "Fase 7")
        {
            titulo.text = "Fase 1";
            subtitulo.text = "O Jetpack";
            descricao.text = "Ugremans de Jetpack podem ser perigosos, mas algo esta acontecendo e eu vou descobrir.";
            if (imagens[1] != null)
            {
                imagem.sprite = imagens[1];
            }
        }
        // The blocks are separate ifs, but no name appears in two conditions, so at most one of
        // them matches.
        if (Save.fase == "Fase 2" || Save.fase == "Fase 2_Bonus_1" || Save.fase == "Fase 2.1")
        {
            titulo.text = "Fase 2";
            subtitulo.text = "Hora de se queimar!";
            descricao.text = "Existe vários tipos de armas para os Ugremans, e definitivamente não são apenas Jetpacks.";
            if (imagens[2] != null)
            {
                imagem.sprite = imagens[2];
            }
        }
        if (Save.fase == "Fase 3" || Save.fase == "Fase 3_Bonus_2")
        {
            titulo.text = "Fase 3";
            subtitulo.text = "Hora de se molhar!";
            descricao.text = "Quem sabe agora eu me refresco um pouco e descubro o...   ...mistério uuu";
            if (imagens[3] != null)
            {
                imagem.sprite = imagens[3];
            }
        }
        if (Save.fase == "Fase 4")
        {
            titulo.text = "Fase 4";
            subtitulo.text = "Hora da ação";
            descricao.text = "Uma nave enorme passou por nóis e eu acho que são alieníginas! Agora é hora de atirar em todos eles!";
            if (imagens[4] != null)
            {
                imagem.sprite = imagens[4];
            }
        }
        if (Save.fase == "Fase 5")
        {
            titulo.text = "Fase 5";
            subtitulo.text = "Voa passarinho";
            descricao.text = "Nossa, nossa... estou caíndo... estou caíndo... ";
            if (imagens[5] != null)
            {
                imagem.sprite = imagens[5];
            }
        }
        if (Save.fase == "Fase 6")
        {
            titulo.text = "Fase 6";
            subtitulo.text = "O encontro";
            descricao.text = "Os alieníginas dominaram os Ugremans, vou acabar com o chefe deles!";
            if (imagens[6] != null)
            {
                imagem.sprite = imagens[6];
            }
        }
    }
	public void SetAnim (bool valor)
	{
		anim.SetBool("Close",valor);
	}
}
