using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class PlayServices : MonoBehaviour {

	// Use this for initialization
	void Awake(){

        //Para conectar com o serviço
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        // The platform is set up in Awake so it is active before Start authenticates, and Social
        // calls then go to Play Games.
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();

    }

    private void Start()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
                Debug.Log("Foi");
            else
                Debug.Log("Não foi");
        });
    }

    //Completar conquistas
    public static void UnlockAchievement(string id){
        // Reporting 100 unlocks the achievement fully.
        Social.ReportProgress(id, 100, (bool success) => { });
    }

    //Incrementar Conquistas
    public static void IncrementAchievement(string id, int steps) {
        // This adds steps to an incremental achievement, and the result is ignored.
        PlayGamesPlatform.Instance.IncrementAchievement(id, steps, (bool success) => { });
    }

    //Mostrar conquistas
    public static void ShowAchievements(){
        Social.ShowAchievementsUI();
    }

    //Envia os recordes
    public static void PostScore(long time, string leaderBoard){
        // The score is sent as a long and the callback result is ignored.
        Social.ReportScore(time, leaderBoard, (bool success) => { });
    }

    //Apresenta os recordes
    public static void ShowLeaderboard(){
        Social.ShowLeaderboardUI();
    }

    public static void ShowLeaderboardEspecific(string leaderboard){ 
        PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboard);
    }
     public static void GetPlayerScore(string leaderboard, System.Action<long> callback){

        // The query asks for one public all-time row centred on the local player. The service
        // answers later, so the score goes to the callback.
        PlayGamesPlatform.Instance.LoadScores(
            leaderboard, 
            LeaderboardStart.PlayerCentered,
            1, 
            LeaderboardCollection.Public, 
            LeaderboardTimeSpan.AllTime,
            (data) =>
            {
               callback(data.PlayerScore.value);
            }
        );
    }
	
}
