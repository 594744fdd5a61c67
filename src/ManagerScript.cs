/*
 * Keeps the player's run state in three layers: this component's fields, the static Save and Buy
 * classes, whose values stay across scene loads, and a binary file under the persistent data path.
 * SalvarDados copies fields into the statics and CarregarDados copies them back; SaveGeral writes
 * the statics to the file, and LoadGeral reads the file into the statics and then calls
 * CarregarDados. Update runs the bullet reload: once balas reaches zero, RechargeBullet starts a
 * cooldown, and when it ends the magazine refills by bullet type. Reading the file accepts only
 * PlayerData and a few mscorlib types.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// SaveGeral writes only fase, moedas, bonus, yellowHeart, maxVida, rubi, sensitivity and tempo to
/// the file; the other members last only for the current launch.
/// </summary>
public class Save
{
	public static string fase="Fase 1";
	public static int vida=3;
	public static int maxVida=3;
	public static int moedas;
	public static int bonus;

	public static int rubi;
	public static int yellowHeart;

	public static int saveNumber;
	public static int pontos=0;

	public static List<string> destroyables = new List<string>();
	public static List<string> bonusStages = new List<string>();
	public static Vector3 restartPoint;
	public static int questBonus;
	public static int tempo;
	public static float sensitivity = 0.4f;
	public static float transparency = 1f;
	public static float distance;
}

/// <summary>
/// SaveMarketItens, SaveLevels and SaveBusters fill these from the manager, and SaveGeral writes
/// every member to the file.
/// </summary>
public class Buy
{
	/// <summary>
	/// These initializers equal PlayerData's, so LoadGeral with no file restores these same values.
	/// </summary>
	public static int maxBalas = 12;
	public static float recarregarBalas = 1f;
	public static float dashCooldown = 1f;
	public static float dashPressTime = 0.2f;
	public static float framerate = 0.1f;
	public static float addfiredamage;
	public static float addicedamage;

	public static int fireMaxBullet;
	public static int iceMaxBullet;
	public static float icechance;
	public static float firechance;
	
	public static int dashninja;
	public static float radiuscollect=1.5f;
	
	public static int especialbar=0;
	public static float especialtime=0.15f;
	
	public static bool clique;
	
	public static Dictionary<int, int> levelList1 = new Dictionary<int, int>();
	public static Dictionary<int, int> levelList2 = new Dictionary<int, int>();
	public static Dictionary<int, int> levelList3 = new Dictionary<int, int>();
	public static List<int> busters = new List<int>();
}

public class ManagerScript : MonoBehaviour
{
    public static ManagerScript manager;
    public string filePath;
	public int maxVida = 3;
	public int currentVida;
	public int moedas;
	public int yellowHeart;
	public int rubi;
	public int bonus;
	public int balas;
	public int maxBalas = 12;
	public float recarregarBalas = 1f;
	/// <summary>
	/// Seconds left before an empty magazine refills; Update counts it down.
	/// </summary>
	private float CooldownRechargeBullet;
	/// <summary>
	/// True while a reload is pending: RechargeBullet sets it and Update clears it when the
	/// cooldown ends.
	/// </summary>
	[HideInInspector]public bool semBalas;
	public float dashCooldown = 1f;
	public float dashPressTime = 0.2f;
	public float framerate = 0.1f;
	public float radiuscollect = 1.5f;
	public float especialtime = 0.15f;
	public int levelHit=1;
	
	public bool renasceu;
	public bool puloDuplo;
	public bool dashsemcooldown;
	public int pontos;
	public float addfiredamage;
	public float addicedamage;
	
	public int fireMaxBullet;
	public int iceMaxBullet;
	public float icechance;
	public float firechance;
	public int dashninja;
	public int especialbar = 0;
	public bool clique;
	public bool busterinfinity;
	public bool busterclique;
	public bool bustervidaextra;
	public bool busterautoshot;
	public bool busterautorun;
	public float bustertime=30;
	[HideInInspector]public List<int> busters=new List<int>();
	public Dictionary<int, int> levelList1 = new Dictionary<int, int>();
	public Dictionary<int, int> levelList2 = new Dictionary<int, int>();
	public Dictionary<int, int> levelList3 = new Dictionary<int, int>();
	List<string> destroyables = new List<string>();
	public string gatinhoItemInflict=string.Empty;
	private BusterBox buster;
	private MoedasBox moedasBox;
	private BonusBox bonusBox;
	private ShotBox shot;
	private HitBox hitBox;
	void Awake()
	{
        // Set in Awake so the path exists before any Start runs, including ModosDeJogo.Start,
        // which calls LoadGeral.
        filePath = Application.persistentDataPath + "/playerInfo.dat";
    }
	void Start()
	{ 
		moedasBox = FindObjectOfType<MoedasBox>();
		bonusBox = FindObjectOfType<BonusBox>();
		buster = FindObjectOfType<BusterBox>();
		shot = FindObjectOfType<ShotBox>();
		hitBox = FindObjectOfType<HitBox>();

		// Uses the inspector maxBalas, because CarregarDados below is what replaces maxBalas with
		// Buy.maxBalas.
		balas = maxBalas;
		    
		CarregarDados();
		// Each UI box may be absent from a scene; calling a member on the null result throws, and
		// the catch only logs it.
		try
		{
		    hitBox.gameObject.SetActive(false);
		}
		catch
		{
		    Debug.Log("Hit Box não foram encontrados.");
		}
		try
		{
		    bonusBox.Atualizar(bonus);
		}
		catch
		{
		    Debug.Log("Bonus Box não foram encontrados.");
		}
		try
		{
		    moedasBox.Refresh (moedas);
		}
		catch
		{
		    Debug.Log("Moedas Box não foram encontrados."); 		    
		}
	}
	void Update()
	{
		if(CooldownRechargeBullet>0f)
		{
			CooldownRechargeBullet-=Time.deltaTime;
		}
		// The refill size depends on the selected bullet: with maxBalas 12 and iceMaxBullet 3, an
		// Ice selection refills to 15, and any other type adds fireMaxBullet instead.
		if(CooldownRechargeBullet<=0f&&semBalas)
		{
			if(shot.selectBullet.type=="Ice")
			{
				balas=maxBalas+iceMaxBullet;
			}
			else
			{
				balas=maxBalas+fireMaxBullet;
			}
			semBalas=false;
		}
		// An empty magazine with no reload pending starts one; while semBalas is set, this is
		// skipped until the refill.
		if(balas==0&&!semBalas)
		{
			RechargeBullet();
		}
	}
	public void SaveGeral()
	{
		BinaryFormatter bf = new BinaryFormatter();
		// File.Create replaces any earlier file. Only the statics are written, so values still
		// held only in this instance's fields need SalvarDados first, as ModosDeJogo.PlayGame
		// does.
		FileStream file = File.Create(filePath);
		
		PlayerData data = new PlayerData();
		data.fase=Save.fase;
		data.moedas=Save.moedas;
		data.bonus=Save.bonus;
		data.yellowHeart = Save.yellowHeart;
		data.maxVida = Save.maxVida;
		data.rubi=Save.rubi;

		data.maxBalas = Buy.maxBalas;
		data.recarregarBalas = Buy.recarregarBalas;
		data.dashCooldown = Buy.dashCooldown;
		data.dashPressTime = Buy.dashPressTime;
		data.framerate = Buy.framerate;
		data.addfiredamage = Buy.addfiredamage;
		data.addicedamage = Buy.addicedamage;

		data.fireMaxBullet = Buy.fireMaxBullet;
		data.iceMaxBullet = Buy.iceMaxBullet;
		data.icechance = Buy.icechance;
		data.firechance = Buy.firechance;

		data.dashninja = Buy.dashninja;
		data.radiuscollect = Buy.radiuscollect;

		data.especialbar = Buy.especialbar;
		data.especialtime = Buy.especialtime;

		data.clique = Buy.clique;

		data.sensitivity = Save.sensitivity;
		data.tempo = Save.tempo;

		data.levelList1.Clear();
		data.levelList2.Clear();
		data.levelList3.Clear();

		foreach (KeyValuePair<int, int> dataSave in Buy.levelList1)
		{
			data.levelList1.Add(dataSave.Key, dataSave.Value);
		}
		foreach (KeyValuePair<int, int> dataSave in Buy.levelList2)
		{
			data.levelList2.Add(dataSave.Key, dataSave.Value);
		}
		foreach (KeyValuePair<int, int> dataSave in Buy.levelList3)
		{
			data.levelList3.Add(dataSave.Key, dataSave.Value);
		}

		data.busters.Clear();
		foreach (int dataSave in Buy.busters)
		{
		    data.busters.Add(dataSave);
		}
		
		data.quests.Clear();
		foreach (KeyValuePair<string, int> dataSave in SaveQuests.valores)
		{
			data.quests.Add(dataSave.Key, dataSave.Value);
		}
		
		data.concluidas.Clear();
		foreach (int dataSave in SaveQuests.concluidas)
		{
			data.concluidas.Add(dataSave);
		}
		
		// The formatter writes PlayerData with its dictionaries and lists as one object graph,
		// which needs PlayerData to stay [Serializable].
		bf.Serialize(file, data);
		file.Close();
	}
	/// <summary>
	/// Restores the file into the static classes and then into this instance; with no file the
	/// launch values (a new PlayerData's) are restored, phase "Fase 1".
	/// </summary>
	public void LoadGeral()
	{
		PlayerData data = new PlayerData();
		data.fase = "Fase 1";
		if (File.Exists(filePath))
		{
			BinaryFormatter bf = new BinaryFormatter();
			// The binder limits the types the stream may name; any other type raises
			// SerializationException, and ModosDeJogo.Start catches it.
			bf.Binder = new SaveDataBinder();
			FileStream file = File.Open(filePath, FileMode.Open);
			// If Deserialize throws, finally still closes the file and the exception propagates
			// before any static below is assigned, so the current values stay.
			try
			{
				data = (PlayerData)bf.Deserialize(file);
			}
			finally
			{
				file.Close();
			}
		}
		// Applies the file's values, or the launch values when there is no file.
		Save.fase=data.fase;
		Save.moedas=data.moedas;
		Save.bonus=data.bonus;
		Save.maxVida=data.maxVida;
		Save.yellowHeart=data.yellowHeart;
		Save.rubi=data.rubi;
		// Zeroed so that the CarregarDados call below sets moedas to exactly the stored coin
		// count.
		Save.questBonus=0;
		Save.sensitivity = data.sensitivity;
		Save.tempo = data.tempo;

		Buy.maxBalas = data.maxBalas;
		Buy.recarregarBalas = data.recarregarBalas;
		Buy.dashCooldown =data.dashCooldown;
		Buy.dashPressTime = data.dashPressTime;
		Buy.framerate = data.framerate;
		Buy.addfiredamage = data.addfiredamage;
		Buy.addicedamage = data.addicedamage;

		Buy.fireMaxBullet = data.fireMaxBullet;
		Buy.iceMaxBullet = data.iceMaxBullet;
		Buy.icechance = data.icechance;
		Buy.firechance = data.firechance;

		Buy.dashninja = data.dashninja;
		Buy.radiuscollect = data.radiuscollect;

		Buy.especialbar = data.especialbar;
		Buy.especialtime = data.especialtime;

		Buy.clique = data.clique;

		Buy.levelList1.Clear();
		Buy.levelList2.Clear();
		Buy.levelList3.Clear();

		foreach (KeyValuePair<int, int> dataSave in data.levelList1)
		{
			Buy.levelList1.Add(dataSave.Key, dataSave.Value);
		}
		foreach (KeyValuePair<int, int> dataSave in data.levelList2)
		{
			Buy.levelList2.Add(dataSave.Key, dataSave.Value);
		}
		foreach (KeyValuePair<int, int> dataSave in data.levelList3)
		{
			Buy.levelList3.Add(dataSave.Key, dataSave.Value);
		}
		
		Buy.busters.Clear();
		foreach (int dataSave in data.busters)
		{
		    Buy.busters.Add(dataSave);
		}
		
		SaveQuests.valores.Clear();
		foreach (KeyValuePair<string, int> dataSave in data.quests)
		{
			SaveQuests.valores.Add(dataSave.Key, dataSave.Value);
		}
		
		SaveQuests.concluidas.Clear();
		foreach (int dataSave in data.concluidas)
		{
			SaveQuests.concluidas.Add(dataSave);
		}
		try
		{
		    // Re-runs Objetivos.Start after SaveQuests has been refilled; if there is no
		    // Objetivos, this is only logged.
		    FindObjectOfType<Objetivos>().Start();
		}
		catch
		{
		    Debug.Log("Objetivos não foi encontrado.");
		}
		CarregarDados();
	}
	public void DeleteSave()
	{
		// Removes only the file; values already loaded stay in the statics. With no file,
		// File.Delete does nothing.
		File.Delete(filePath);
	}
	public void AddMoedas(int qtd)
	{
		// Coins count toward pontos one for one: qtd 5 adds 5 to both, then qtd is also passed to
		// the achievement increment.
		moedas=moedas+qtd;
		pontos=pontos+qtd;
		try
		{
		    moedasBox.Refresh (moedas);
		    
		}
		catch
		{
		    Debug.Log("MoedasBox não foi encontrado.");
		}
		
		PlayServices.IncrementAchievement ("ACHIEVEMENT_ID_PLACEHOLDER", qtd);

	}
	public void RemoveMoedas(int qtd)
	{
		// Clamped at zero, so 3 coins minus 5 leaves 0; pontos is not reduced.
		moedas = moedas - qtd;
		if(moedas<0)
		{
		    moedas=0;
		}
		try
		{
		    moedasBox.Refresh (moedas);
		}
		catch
		{
		    Debug.Log("MoedasBox não foi encontrado.");
		}
	}
	public void AddBuster(int valor)
	{
		// Adds one point per buster. LoadBusters calls this for every stored value, so loading
		// also adds a point for each buster.
		busters.Add(valor);
		pontos=pontos+1;
		try
		{
		    buster.Refresh(valor);
		}
		catch
		{
		    Debug.Log("BusterBox não foi encontrado.");
		}
	}
	public void FinalizeEffectBuster()
	{
		buster.FinalizeItem();
	}
	public void CollectRadiusDefine(float radius)
	{
		// Adds to the current radius rather than setting it: 1.5 plus 0.5 gives 2, which is what
		// CollectRadius receives.
		radiuscollect=radiuscollect+radius;
		try
		{
		    FindObjectOfType<CollectRadius>().Definir(radiuscollect);
		}
		catch
		{
		    Debug.Log("CollectRadius não foi encontrado.");
		}
	}
	public void RechargeBullet()
	{
		// Returns early when the magazine is already full for the selected type or a reload is
		// pending. Otherwise it plays two sounds and starts a cooldown of recarregarBalas seconds,
		// after which Update refills.
		if(shot.selectBullet.type=="Ice" && balas==maxBalas+iceMaxBullet)
		{
			return;
		}
		if(shot.selectBullet.type=="Fire" && balas==maxBalas+fireMaxBullet)
		{
			return;
		}
		if(semBalas)
		{
			return;
		}
		FindObjectOfType<AudioManager>().Play("Recharge");
		FindObjectOfType<AudioManager>().Play("AirRecharge");
		semBalas=true;
		CooldownRechargeBullet=recarregarBalas;
	}
	public void LifeIncrease(int lifeAdd)
	{
		// pontos rises by one in every case. Life is added only below max and then clamped: at 2
		// of 3 with lifeAdd 2 it reaches 4 and is cut to 3, and at 3 of 3 nothing is added.
		pontos=pontos+1;
		if(currentVida<maxVida)
		{
		    currentVida = currentVida + lifeAdd;
		}
		if(currentVida>maxVida)
		{
		    currentVida = maxVida;
		}
	}
	public void BonusAdd(int valor)
	{			
		bonus+=valor;
		// A negative valor lowers bonus without taking points.
		if(valor>0)
		{
			pontos=pontos+valor;
		}
		// The cap is 100 times (especialbar + 1) with a floor of 0; for example, 90 plus 20 at
		// level 0 gives 110, clamped to 100. An especialbar outside 0–2 leaves bonus unclamped.
		if(especialbar==0)
		{
			bonus=bonus>100?100:bonus<0?0:bonus;
		}
		if(especialbar==1)
		{
			bonus=bonus>200?200:bonus<0?0:bonus;
		}
		if(especialbar==2)
		{
			bonus=bonus>300?300:bonus<0?0:bonus;
		}
		try
		{
		    bonusBox.Atualizar(bonus);
		}
		catch
		{
		    Debug.Log("BonusBox não foi encontrado.");
		}
	}
	public void AddHit()
	{
		try
		{
		    hitBox.Refresh();
		}
		catch
		{
		    Debug.Log("HitBox não foi encontrado.");
		}
	}
	public void AddObjectToDestroyables(string name)
	{
		// A list, so repeated names are all kept, and Remove drops only the first match.
		destroyables.Add(name);
	}
	public void RemoveObjectToDestroyables(string name)
	{
		destroyables.Remove(name);
	}
	public void SalveDestroyables()
	{
		// Appends without clearing, so calling it twice stores each name twice; only
		// ResetDestroyables empties Save.destroyables.
		foreach (string s in destroyables)
		{
			Save.destroyables.Add(s);
		}
	}
	public void ResetDestroyables()
	{
		Save.destroyables.Clear();
		Save.restartPoint=Vector3.zero;
		Save.saveNumber=0;
		Save.pontos=0;
	}
	public void SalvarDados()
	{
	    Save.moedas=moedas;
		Save.pontos=pontos;
		Save.vida=currentVida;
		Save.bonus=bonus;
		Save.maxVida=maxVida;
		Save.yellowHeart=yellowHeart;
		Save.rubi=rubi;
		// Zeroed so that a later CarregarDados does not add the same quest bonus to moedas again.
		Save.questBonus=0;
		
		SaveLevels();
		SaveBusters();
		SaveMarketItens();        
	}
	public void CarregarDados()
	{
	    // Folds the quest bonus into coins: Save.moedas 10 with questBonus 5 gives 15.
	    moedas=Save.moedas+Save.questBonus;
		pontos=Save.pontos;
		currentVida=Save.vida;
		bonus=Save.bonus;
		yellowHeart=Save.yellowHeart;
		maxVida=Save.maxVida;
		rubi=Save.rubi;
		
		LoadLevels();
		LoadBusters();
		LoadMarketItens();
	}
	public void SaveMarketItens()
	{
		Buy.maxBalas=maxBalas;
		Buy.recarregarBalas=recarregarBalas ;
		Buy.dashCooldown=dashCooldown;
		Buy.dashPressTime=dashPressTime;
		Buy.framerate=framerate;
		Buy.addfiredamage=addfiredamage;
		Buy.addicedamage=addicedamage;
		
		Buy.fireMaxBullet=fireMaxBullet;
		Buy.iceMaxBullet=iceMaxBullet;
		Buy.icechance=icechance;
		Buy.firechance=firechance;
		
		Buy.dashninja=dashninja;
		Buy.radiuscollect=radiuscollect;
		Buy.especialbar=especialbar;
		Buy.especialtime=especialtime;
		Buy.clique=clique;
	}
	private void LoadMarketItens()
	{
		maxBalas=Buy.maxBalas;
		recarregarBalas=Buy.recarregarBalas;
		dashCooldown=Buy.dashCooldown;
		dashPressTime=Buy.dashPressTime;
		framerate=Buy.framerate;		
		addfiredamage=Buy.addfiredamage;
		addicedamage=Buy.addicedamage;
		
		fireMaxBullet=Buy.fireMaxBullet;
		iceMaxBullet=Buy.iceMaxBullet;
		icechance=Buy.icechance;
		firechance=Buy.firechance;
		
		dashninja=Buy.dashninja;
		radiuscollect=Buy.radiuscollect;
		especialbar=Buy.especialbar;
		especialtime=Buy.especialtime;
		clique=Buy.clique;
		
	}
	private void SaveBusters()
	{
		Buy.busters.Clear();
		foreach (int valor in busters)
		{
			Buy.busters.Add(valor);
		}
	}
	private void LoadBusters()
	{
	    busters.Clear();
	    foreach (int valor in Buy.busters)
		{
			// Going through AddBuster refreshes the BusterBox and adds a point for each stored
			// value, on top of the Save.pontos just loaded.
			AddBuster(valor);
		}
	}
	private void SaveLevels()
	{
		// Buy gets its own copies, so later edits to this instance's dictionaries reach the
		// statics only at the next SaveLevels.
		Buy.levelList1.Clear();
		Buy.levelList2.Clear();
		Buy.levelList3.Clear();
		
		foreach (KeyValuePair<int, int> valor in levelList1)
		{
			Buy.levelList1.Add(valor.Key, valor.Value);
		}
		foreach (KeyValuePair<int, int> valor in levelList2)
		{
			Buy.levelList2.Add(valor.Key, valor.Value);
		}
		foreach (KeyValuePair<int, int> valor in levelList3)
		{
			Buy.levelList3.Add(valor.Key, valor.Value);
		}
	}
	private void LoadLevels()
	{
	    // Copies rather than shares Buy's dictionaries, so in-scene changes do not alter the
	    // statics until SalvarDados.
	    levelList1.Clear();
		levelList2.Clear();
		levelList3.Clear();
		
		foreach (KeyValuePair<int, int> valor in Buy.levelList1)
		{
			levelList1.Add(valor.Key, valor.Value);
		}
		foreach (KeyValuePair<int, int> valor in Buy.levelList2)
		{
			levelList2.Add(valor.Key, valor.Value);
		}
		foreach (KeyValuePair<int, int> valor in Buy.levelList3)
		{
			levelList3.Add(valor.Key, valor.Value);
		}
	}
	public void SalvarBonusStage(string stage)
	{
		Save.bonusStages.Add(stage);
	}
	public void AddMaxVida()
	{
		pontos=pontos+1;
		// Max and current life rise together, so a full bar stays full: 3 of 3 becomes 4 of 4.
		maxVida=maxVida+1;
		currentVida=currentVida+1;
	}
}

/// <summary>
/// The field initializers are the launch values that LoadGeral applies when there is no file.
/// </summary>
[Serializable]
internal class PlayerData
{
    public string fase;
	public int maxVida = 3;
	public  int moedas;
	public int bonus;
	public int rubi;
	public int yellowHeart;
	public int maxBalas = 12;
	public float recarregarBalas = 1f;
	public float dashCooldown = 1f;
	public float dashPressTime = 0.2f;
	public float framerate = 0.1f;
	public float addfiredamage;
	public float addicedamage;
	
	public int fireMaxBullet;
	public int iceMaxBullet;
	public float icechance;
	public float firechance;
	public int dashninja;
	public int especialbar;
	public float radiuscollect=1.5f;
	public bool clique;
	
	public float especialtime=0.15f;
	
	public int tempo;
	public float sensitivity = 0.4f;
	public Dictionary<string, int> quests = new Dictionary<string, int>();
	public Dictionary<int, int> levelList1 = new Dictionary<int, int>();
	public Dictionary<int, int> levelList2 = new Dictionary<int, int>();
	public Dictionary<int, int> levelList3 = new Dictionary<int, int>();
	public List<int> busters = new List<int>();
	public List<int> concluidas = new List<int>();

}

internal class SaveDataBinder : SerializationBinder
{
	/// <summary>
	/// Returning null makes the formatter resolve the type from the stream as usual. That happens
	/// only for mscorlib generic collections, string and int, which PlayerData's dictionaries and
	/// lists are made of; any other name throws.
	/// </summary>
	public override Type BindToType(string assemblyName, string typeName)
	{
		if (typeName == typeof(PlayerData).FullName)
		{
			return typeof(PlayerData);
		}
		if (assemblyName != null && assemblyName.StartsWith("mscorlib") && typeName != null
			&& (typeName.StartsWith("System.Collections.Generic.") || typeName == "System.String" || typeName == "System.Int32"))
		{
			return null;
		}
		throw new SerializationException("Tipo não permitido no save: " + typeName);
	}
}
