/*
 * Sets the main texture on each listed enemy material to match the difficulty level. Start applies
 * level 1 and listens for game state changes. Entering InGame reapplies the sector's difficulty,
 * and each new sector event applies its own level.
 */
using UnityEngine;

public class DifficultTextures : MonoBehaviour 
{
	
	public CustomMaterial[] customEnemy;
	
	// Use this for initialization
	void Start () 
	{
		GameManager.instance.gameStateChanged += OnGameStateChanged;
		
		int mDif = 1;
		foreach (CustomMaterial customMat in customEnemy)
		{
			//clamp
			int difClamp = mDif-1;
			// Difficulty d uses texture d-1, clamped to the array. For example, difficulty 5 with
			// 3 textures uses index 2, and difficulty 0 uses index 0.
			difClamp = Mathf.Clamp(difClamp, 0, customMat.mTextures.Length-1);		
			
			customMat.mMaterial.SetTexture("_MainTex", customMat.mTextures[difClamp]);
		}
	
	}
	
    void OnGameStateChanged( GameManager.GameState mState )
    {
        if (mState == GameManager.GameState.InGame)
        {
            int mDif = Sector.instance.GetDifficult();

            foreach (CustomMaterial customMat in customEnemy)
            {
                //clamp
                int difClamp = mDif - 1;
                difClamp = Mathf.Clamp(difClamp, 0, customMat.mTextures.Length - 1);

                customMat.mMaterial.SetTexture("_MainTex", customMat.mTextures[difClamp]);
            }
        }
    }
	void OnEnable()
	{
		// Sector.instance must already exist when this object is enabled.
		Sector.instance.NewSector += OnNewSector;
	}
	
	void OnDisable()
	{
		Sector.instance.NewSector -= OnNewSector;
	}
	
	void OnNewSector(int difficult)
	{
		foreach (CustomMaterial customMat in customEnemy)
		{
			
			
			//clamp
			int difClamp = difficult-1;
			difClamp = Mathf.Clamp(difClamp, 0, customMat.mTextures.Length-1);		
			
			customMat.mMaterial.SetTexture("_MainTex", customMat.mTextures[difClamp]);
			
		}
	}
	
}

[System.Serializable]
public class CustomMaterial
{
	public Material mMaterial;
	public Texture2D[] mTextures;
}
