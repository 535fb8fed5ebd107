/*
 * Registry of inspector-assigned prefabs, shaders and scene objects, reached through static
 * accessors. Every accessor goes through instance(), which finds the root object named
 * forinspector on first use and caches its component in a static field. The other classes use it
 * to reach the hypercube, the player, the dialogs and prefabs.
 */
using UnityEngine;
using com.quavozo.tesseractriddle;

//Cant find a way to expose items in an abstract class in the editor without declaring thiusecomponent and instantiating it.
//So when we need to tangle with Unity sourcecode a little, this is the wayy to go

namespace com.quavozo.tesseractriddle {
sealed internal class Forinspector : MonoBehaviour {
	[SerializeField]
	AffinefixFace iWallFacePrefab;
	[SerializeField]
	DynFace iDoorFacePrefab;
	[SerializeField]
	PickupStageobj iPickupPrefab;
	[SerializeField]
	PickupNonDeformingStageobj iNonDeformingPickupPrefab;
	
	[SerializeField]
	PickupFlying iPickupFlyingCube;
	[SerializeField]
	PickupFlying iPickupFlyingShere;
	
	[SerializeField]
	ParticleSystem iBurstPrefab;
	[SerializeField]
	ParticleSystem iShockwavePrefab;
	[SerializeField]
	Shader iWallStandardShader;
	
	[SerializeField]
	Shader iCurrFloorShader;
	[SerializeField]
	WinDialog iWinDialog;
	[SerializeField]
	BuyDialog iBuyDialog;
	
	[SerializeField]
	ClickrotateStageobj iRotateclickable;
	[SerializeField]
	MainMenu iMainMenu;
	[SerializeField]
	ScoreStageobj iScore; 
	[SerializeField]
	MenuToggleButton iMainMenuToggle; 
	[SerializeField]
	HighScoreStageobj iHighScore;
	
	[SerializeField]
	HypercubeStageobj iHypercubeStageobj; 
	[SerializeField]
	PlayerStageobj iPlayerStageobj; 	
	[SerializeField]
	DoorStageobj[] iAdhocDoors;
	
	private static Forinspector gInstance;

	/// <summary>
	/// GameObject.Find only finds active objects, so a missing or inactive forinspector object
	/// makes GetComponent throw here. After a scene reload the destroyed cached component compares
	/// equal to null under Unity's overloaded ==, so the lookup runs again.
	/// </summary>
	internal static Forinspector instance(){
		if(gInstance == null){
			GameObject forinspectorobject = GameObject.Find("/forinspector");
			gInstance = forinspectorobject.GetComponent  <Forinspector>();
		}
		return gInstance;
	}
	internal static PickupNonDeformingStageobj pickup(){
		return instance().iNonDeformingPickupPrefab;
	}
	/// <summary>
	/// Of the two flying pickups, only the sphere is returned here.
	/// </summary>
	internal static PickupFlying pickupFlying(){
		 return instance().iPickupFlyingShere ;
	}
	internal static ParticleSystem shockwave(){
		 return instance().iShockwavePrefab ;
	}
	internal static ParticleSystem burst(){
		 return instance().iBurstPrefab ;
	}
	internal static AffinefixFace wallFace(){
		 return instance().iWallFacePrefab;
	}
	internal static DynFace doorFace(){
		 return instance().iDoorFacePrefab ;
	}
	internal static Shader wallStandardShader(){
		 return instance().iWallStandardShader ;
	}
	internal static Shader currFloorShader(){
		 return instance().iCurrFloorShader ;
	}

	/// <summary>
	/// Returns the WinDialog, which ScoreStageobj shows and hides.
	/// </summary>
	internal static WinDialog highScoreDialog(){
		return  instance().iWinDialog  ;
	}
	internal static BuyDialog buyDialog(){
		return  instance().iBuyDialog ;
	}
	internal static ClickrotateStageobj clickrotateStageobj(){
		 return instance().iRotateclickable ;
	}
	internal static MainMenu mainMenu(){
		 return instance().iMainMenu ;
	}
	internal static ScoreStageobj score(){
		 return instance().iScore ;
	}
	internal static MenuToggleButton mainMenuToggleButton(){
		 return instance().iMainMenuToggle ;
	}
	internal static HighScoreStageobj highScore(){
		return instance().iHighScore ;
	}

	/// <summary>
	/// The hypercube is the shared root: ClickrotateStageobj rotates it, and
	/// FindableFacePairStageobj searches its children.
	/// </summary>
	internal static HypercubeStageobj hypercubeStageobj(){
		return instance().iHypercubeStageobj ;
	}
	internal static DoorStageobj[] addhocDoors(){
		return instance().iAdhocDoors ;
	}
	
	/// <summary>
	/// HypercubeStageobj reads the player's room and orientation through this accessor.
	/// </summary>
	internal static PlayerStageobj player(){
		return instance().iPlayerStageobj ;
	}
}
}
