/*
 * Lazily builds a ScriptableObject singleton that exposes components on one persistent GameObject:
 * progress, global variables, notifications and translation. On first access it looks for an
 * object tagged Singleton. Only if none exists does it instantiate the 00GameGlobal prefab from
 * Resources and parent the two audio prefabs under it. The object is marked DontDestroyOnLoad, so
 * the same components survive scene loads.
 */
using UnityEngine;

public class GameGlobal : ScriptableObject {
    

	private GameObject singletonObject;
	
	private static GameGlobal instance = null;
	
	public GameProgress gameProgress;
	public GlobalVariables global;
	public Notifications mNotifications;
	
	public Translate mTranslate;

    public static GameGlobal Instance
    {
        get
        {
            if (instance == null)
            {
                instance = CreateInstance<GameGlobal>();
				instance.singletonObject=GameObject.FindGameObjectWithTag( "Singleton" );

				if(instance.singletonObject==null){
					instance.singletonObject = (GameObject)Instantiate(Resources.Load("00GameGlobal"));
					instance.singletonObject.name = "00GameGlobal";
					
					
					instance.singletonObject.transform.position=new Vector3(0,0,0);
					
					GameObject _objGeneral = Instantiate(Resources.Load<GameObject>("audio_prefabs/Audio_General"));
					_objGeneral.transform.parent=instance.singletonObject.transform;
					
					GameObject _objExterior = Instantiate(Resources.Load<GameObject>("audio_prefabs/MasterAudio"));
					_objExterior.transform.parent=instance.singletonObject.transform;
				} 
                
                DontDestroyOnLoad(instance.singletonObject);
                
                // Each component is looked up once and cached. All four must sit on the root
                // object itself, because GetComponent does not search its children.
                instance.gameProgress = instance.singletonObject.GetComponent<GameProgress>();
                instance.global = instance.singletonObject.GetComponent<GlobalVariables>();
				
				instance.mTranslate=instance.singletonObject.GetComponent<Translate>();
				instance.mNotifications=instance.singletonObject.GetComponent<Notifications>();
				
            }
            
            return instance;
        }

    }

}
