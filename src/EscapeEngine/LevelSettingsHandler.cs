/*
 * Loads and saves level state as XML files in folders under Unity's persistent data path, with one
 * folder each for minigames, gameplay objects, the inventory list and inventory objects. Each
 * loader reads the top-level .xml files in its folder and matches each file by numeric ID against
 * the scene objects of that type. It restores the matches and destroys the objects that matched no
 * file, so the scene keeps only what was saved. Savers ask each scene object to save itself,
 * except the inventory ID list, which is written here. LoadInventoryData and SaveInventoryData
 * each finish by running their inventory-object counterpart.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using EscapeEngine.Minigame;

namespace EscapeEngine {
	/// <summary>
	/// This class is used to clear and load data from from save file.
	/// </summary>
	public class LevelSettingsHandler {
		/// <summary>
		/// Initializes a new instance of the <see cref="EscapeEngine.LevelSettingsHandler"/> class.
		/// </summary>
		public LevelSettingsHandler () {}

		/// <summary>
		/// Profiles the data exists.
		/// </summary>
		public bool ProfileDataExists () {
			// Only the existence of the Profile folder is tested; its contents are not inspected.
			String dataPath = Path.Combine( Application.persistentDataPath, "SavedData/Profile" );
			if ( Directory.Exists( dataPath ) )
				return true;
			return false;
		}

		/// <summary>
		/// Determines whether this instance can handle level data for the level of the specified levelIndex.
		/// </summary>
		/// <returns><c>true</c> if this instance can handle level data for the specified levelIndex; otherwise, <c>false</c>.</returns>
		/// <param name="levelIndex">Index of level.</param>
		public bool CanHandleLevelDataForLevel ( int levelIndex ) {
			// Only the index that PackConfigManager reports as last opened qualifies; for example,
			// if that index is 3, only levelIndex 3 returns true.
			if ( levelIndex == MonoSingleton<PackConfigManager>.Instance.GetLastOpenedLevelIndex() )
				return true;
			return false;
		}

		/// <summary>
		/// Loads the profile data.
		/// </summary>
		public void LoadProfileData () {
			String dataPath = Path.Combine( Application.persistentDataPath, "SavedData/Profile" );
			if ( !Directory.Exists( dataPath ) ) {
				Debug.Log( "path = " + dataPath + " do not exist!" );
			}
		}

		/// <summary>
		/// Loads the minigames data.
		/// </summary>
		public void LoadMinigamesData () {
			String dataPath = Path.Combine( Application.persistentDataPath, "SavedData/Minigames" );
			if ( Directory.Exists( dataPath ) ) {
				// Subfolders are ignored; only .xml files directly in the Minigames folder are
				// read.
				string[] files = Directory.GetFiles( dataPath, "*.xml", SearchOption.TopDirectoryOnly );
				// FindObjectsOfTypeAll also returns inactive objects, so hidden minigames take
				// part in matching and can be destroyed too.
				List<Minigame.Minigame> minigames = new List<Minigame.Minigame>( UnityEngine.Object.FindObjectsOfTypeAll( typeof( Minigame.Minigame ) ) as Minigame.Minigame[] );
				List<Minigame.Minigame> loaded = new List<Minigame.Minigame>();
				for ( int i = 0; i < files.Length; i++ ) {
					MinigameSerialization serialization = new MinigameSerialization();
					serialization.ReadFile( files[i] );
					
					// The break stops at the first ID match, so if two scene minigames share an
					// ID, only the first is restored and the other is destroyed below.
					for ( int j = 0; j < minigames.Count; j++ ) {
						if ( minigames[j].ID.ID == serialization.ID ) {
							minigames[j].Restore( serialization );
							loaded.Add( minigames[j] );
							break;
						}
					}
					
				}
				
				// Whatever stays in the list had no save file; for example, 5 minigames in the
				// scene and 3 matching files leave 2 to destroy.
				for ( int i = 0; i < loaded.Count; i++ ) {
					minigames.Remove( loaded[i] );
				}
				
				while ( minigames.Count > 0 ) {
					// Destroying the gameObject removes the whole object, not only the Minigame
					// component.
					GameObject.Destroy( minigames[0].gameObject );
					minigames.RemoveAt( 0 );
				}
			} else {
				// When the folder is missing, nothing is restored and nothing is destroyed, so the
				// scene stays as it was.
				Debug.Log( "path = " + dataPath + " do not exist!" );
			}
		}

		/// <summary>
		/// Loads the gameplay object data.
		/// </summary>
		public void LoadGameplayObjectData () {
			String dataPath = Path.Combine( Application.persistentDataPath, "SavedData/GameplayObjects" );
			if ( Directory.Exists( dataPath ) ) {
				string[] files = Directory.GetFiles( dataPath, "*.xml", SearchOption.TopDirectoryOnly );
				// The gameplay objects go through the same steps as the minigames: match by ID,
				// restore, then destroy the objects left unmatched.
				List<GameplayObject> objects = new List<GameplayObject>( UnityEngine.Object.FindObjectsOfTypeAll( typeof( GameplayObject ) ) as GameplayObject[] );
				List<GameplayObject> loaded = new List<GameplayObject>();
				for ( int i = 0; i < files.Length; i++ ) {
					GameplayObjectSerialization serialization = new GameplayObjectSerialization();
					serialization.ReadFile( files[i] );
					
					for ( int j = 0; j < objects.Count; j++ ) {
						if ( objects[j].ID.ID == serialization.ID ) {
							objects[j].Restore( serialization );
							loaded.Add( objects[j] );
							break;
						}
					}
					
				}
				
				for ( int i = 0; i < loaded.Count; i++ ) {
					objects.Remove( loaded[i] );
				}
				
				while ( objects.Count > 0 ) {
					GameObject.Destroy( objects[0].gameObject );
					objects.RemoveAt( 0 );
				}
			} else {
				Debug.Log( "path = " + dataPath + " do not exist!" );
			}
		}

		/// <summary>
		/// Loads the inventory data.
		/// </summary>
		public void LoadInventoryData () {
			String dataPath = Path.Combine( Application.persistentDataPath, "SavedData/Inventory" );
			if ( Directory.Exists( dataPath ) ) {
				InventorySerialization serialization = new InventorySerialization();
				// This reads one fixed file, InventoryList.xml, instead of scanning the folder.
				serialization.ReadFile( dataPath + Path.DirectorySeparatorChar + "InventoryList.xml" );

				Inventory inventory = MonoSingleton<Inventory>.Instance;
				InventoryObject[] inventoryObjects = inventory.InventoryObjects;

				// Objects are added in the order of the saved IDs, and saved IDs with no matching
				// inventory object are skipped.
				for ( int i = 0; i < serialization.inventoryObjectsIds.Count; i++ ) {
					for ( int j = 0; j < inventoryObjects.Length; j++ ) {
						if ( serialization.inventoryObjectsIds[i] == inventoryObjects[j].ID.ID ) {
							inventory.AddObject( inventoryObjects[j] );
							break;
						}
					}
				}
			} else {
				Debug.Log( "path = " + dataPath + " do not exist!" );
			}
			
			// This runs whether or not the Inventory folder exists, so inventory object states are
			// restored or pruned even without a saved list.
			LoadInventoryObjectsData();
		}

		/// <summary>
		/// Restores InventoryObject states by the same ID matching as the other loaders, but each
		/// unmatched object is also removed from the Inventory singleton before it is destroyed.
		/// </summary>
		protected void LoadInventoryObjectsData () {
			
			List<InventoryObject> checkedObjects = new List<InventoryObject>();
			String dataPath = Path.Combine( Application.persistentDataPath, "SavedData/InventoryObjects" );
			if ( Directory.Exists( dataPath ) ) {
				string[] files = Directory.GetFiles( dataPath, "*.xml", SearchOption.TopDirectoryOnly );
				List<InventoryObject> inventoryObjects = new List<InventoryObject>( UnityEngine.Object.FindObjectsOfTypeAll( typeof( InventoryObject ) ) as InventoryObject[] );
				for ( int i = 0; i < files.Length; i++ ) {
					InventoryObjectSerialization serialization = new InventoryObjectSerialization();
					serialization.ReadFile( files[i] );
					
					for ( int j = 0; j < inventoryObjects.Count; j++ ) {
						if ( inventoryObjects[j].ID.ID == serialization.ID ) {
							inventoryObjects[j].Restore( serialization );
							checkedObjects.Add( inventoryObjects[j] );
							break;
						}
					}
					
				}
				
				for ( int i = 0; i < checkedObjects.Count; i++ ) {
					inventoryObjects.Remove( checkedObjects[i] );
				}
				
				while ( inventoryObjects.Count > 0 ) {
					// The object leaves the inventory before its GameObject is destroyed, so the
					// inventory does not keep a reference to a destroyed object.
					MonoSingleton<Inventory>.Instance.RemoveObject( inventoryObjects[0] );
					GameObject.Destroy( inventoryObjects[0].gameObject );
					inventoryObjects.RemoveAt( 0 );
				}
			} else {
				Debug.Log( "path = " + dataPath + " do not exist!" );
			}
		}

		/// <summary>
		/// Saves the profile data.
		/// </summary>
		public void SaveProfileData () {
			
		}

		/// <summary>
		/// Saves the minigame data.
		/// </summary>
		public void SaveMinigameData () {
			// Each minigame writes its own data through Save; the file location is not chosen
			// here.
			Minigame.Minigame[] minigames = UnityEngine.Object.FindObjectsOfTypeAll( typeof( Minigame.Minigame ) ) as Minigame.Minigame[];
			for ( int i = 0; i < minigames.Length; i++ ) {
				minigames[i].Save();
			}
		}
		
		
		/// <summary>
		/// Saves the gameplay objects data.
		/// </summary>
		public void SaveGameplayObjectsData () {
			GameplayObject[] objects = UnityEngine.Object.FindObjectsOfTypeAll( typeof( GameplayObject ) ) as GameplayObject[];

			Debug.Log( "objects count = " + objects.Length );

			List<Minigame.Minigame> minigames = new List<Minigame.Minigame>( UnityEngine.Object.FindObjectsOfTypeAll( typeof( Minigame.Minigame ) ) as Minigame.Minigame[] );
			// IDs of the gameplay objects of every minigame not yet won are collected here; those
			// objects use SaveSavedState, and the loop below skips them so they are not also saved
			// with Save.
			List<int> savedObjectsIds = new List<int>();
			for ( int i = 0; i < minigames.Count; i++ ) {
				if ( minigames[i].IsWin ) continue;
				GameplayObject[] gameplayObjects = minigames[i].WinRule.GetGameplayObjects();
				for ( int j = 0; j < gameplayObjects.Length; j++ ) {
					gameplayObjects[j].SaveSavedState();
					savedObjectsIds.Add( gameplayObjects[j].ID.ID );
				}
			}

			for ( int i = 0; i < objects.Length; i++ ) {
				// Objects of won minigames and objects with no minigame fall through to the
				// regular Save.
				if ( !savedObjectsIds.Contains( objects[i].ID.ID ) ) {
					objects[i].Save();
				} else {
					Debug.Log( "equal ids" );
				}
			}
		}
		
		
		
		/// <summary>
		/// Saves the inventory data.
		/// </summary>
		public void SaveInventoryData () {
			// Only the objects currently added to the inventory are listed, stored by ID.
			InventoryObject[] objects = MonoSingleton<Inventory>.Instance.AddedInventoryObjects;
			InventorySerialization serialization = new InventorySerialization();
			for ( int i = 0; i < objects.Length; i++ ) {
				serialization.inventoryObjectsIds.Add( objects[i].ID.ID );
			}
			// This is the same file that LoadInventoryData reads back.
			String path = Path.Combine( Application.persistentDataPath, "SavedData/Inventory/InventoryList.xml" );
			serialization.WriteFile( path );
			
			// After the list, every InventoryObject in the scene, whether added to the inventory
			// or not, saves its own state.
			SaveInventoryObjectsData();
		}
		
		protected void SaveInventoryObjectsData () {
			InventoryObject[] objects = UnityEngine.Object.FindObjectsOfTypeAll( typeof( InventoryObject ) ) as InventoryObject[];
			for ( int i = 0; i < objects.Length; i++ ) {
				objects[i].Save();
			}
		}

		/// <summary>
		/// Clears the saved data of folder with specific path.
		/// </summary>
		/// <param name="pathFolder">Path folder.</param>
		public void RemoveFilesOfContainingFolder ( string pathFolder ) {
			// pathFolder is placed under SavedData; for example, "Minigames" yields the folder
			// that LoadMinigamesData reads.
			String dataPath = Path.Combine( Application.persistentDataPath, "SavedData/" + pathFolder );
			if ( Directory.Exists( dataPath ) ) {
				string[] files = Directory.GetFiles( dataPath, "*.xml", SearchOption.TopDirectoryOnly );
				for ( int i = 0; i < files.Length; i++ ) {
					File.Delete( files[i] );
				}
				// Only .xml files were deleted, and Directory.Delete without the recursive flag
				// throws an IOException if any other file or subfolder remains.
				Directory.Delete( dataPath );
			} else {
				Debug.Log( "path = " + dataPath + " do not exist!" );
			}
		}
	}
}
