/*
 * Holds shared game state in one lazily created instance: money and folder counts, a menu flag,
 * scene links and a heart counter. ResetFlags zeroes only the three counters and leaves hearts,
 * scenes and the menu flag as they are.
 */
using System;
using UnityEngine;

namespace Zalmera.Model {
	public class DataManager {
		private static DataManager _instance;

		public static DataManager Instance
		{
			get 
			{
				// The instance is created on the first read and reused after that.
				return _instance ?? (_instance = new DataManager());
			}
		}
		public int RightBagMoney{get;set;}
		public int SafeRightPile{get;set;}
		public int BackDeskFolders{get;set;}
		public bool ShowPickFishMenu {get;set;}
		public String NextScene{get;set;}
		private int _heartsCounter;
		public int HeartsCounter { 
			get{ 
				return _heartsCounter; 
			} 
			set { 
				_heartsCounter = value;
			} 
		}

		public bool CanCollectHearts { 
			get {
				// Collection is allowed for counts up to 6; at 7 or more it returns false.
				if (HeartsCounter < 7) {
					return true;
				}
				return false;
			}
		}
		public Scene PrevScene{get;set;}

		/// <summary>
		/// The constructor is public, so instances apart from Instance can also be created.
		/// </summary>
		public DataManager ()
		{
		}

		public void ResetFlags(){
			RightBagMoney = 0;
			SafeRightPile = 0;
			BackDeskFolders = 0;
		}
	}
}
