using UnityEngine;


/// <summary>
/// Saved progress, stored as JSON. The shotgun and character values are seconds of rental left;
/// 100000 marks permanent ownership.
/// </summary>
[System.Serializable]
public class DTOGameProgress
{
    public string lastTime;
    public int maxPoints;
	public int _totalCoins;
	public int currentShotgun;
	public int shotgun01;
	public int shotgun02;
	public int shotgun03;
	public int shotgun04;
	public int shotgun05;
	public int shotgun06;
	
	public int currentPJ;
	public int[] charaters;
	
	public int tutorialDone;
	
	public float premioNotifTime;
	public int numRegalos;
	
	public int videoLifetime;
	public int videoSession;
	
	public int inAppLifetime;
	
	public int numWinAChar; // number of chars won by using a coupon
	
	public int numBosses; // number of bosses killed
	public int numMiniBosses; // number of minibosses killed
	public int numEnemies; // number of enemies killed
	public bool userMadeINAPP; // has user made any in app buy 

    /// <summary>
    /// Every change notifies GameManager, so GameManager.instance must exist before coins are set.
    /// </summary>
    public int totalCoins
    {
        get { return _totalCoins; }
        set { 
			_totalCoins = value;
			GameManager.instance.NotifyCoinsChanged(_totalCoins);}
    }
}
