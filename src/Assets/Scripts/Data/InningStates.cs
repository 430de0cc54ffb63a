/*
 * Maps the ten innings phases to string constants that end in their own numeric index after an
 * underscore, and converts between index and string in both directions. Static float fields hold
 * per-phase time values shared across the game.
 */
using UnityEngine;

public class InningStates {
	public const string beginState 						= "beginState_0";
	public const string bowlerWaiting 							= "bowlerWaiting_1";
	public const string bowlerRuning								= "bowlerRuning_2";
	public const string ballDelivered							= "balldelivered_3";
	public const string batsmanReactionComplete 	= "batsmanReactionComplete_4";
	public const string ballHitTravelling 				= "ballHitTravelling_5";
	public const string ballReturningBack					= "ballReturningBack_6";
	public const string ballCaught								= "ballCaught_7";
	public const string Umpire							= "Umpire_8";
	public const string Replay							= "Replay_9";

	public static float beginState_SpentTime;
	public static float bowlerWaiting_SpentTime;
	public static float bowlerRuning_SpentTime;
	public static float ballDelivered_SpentTime;
	public static float batsmanReactionComplete_SpentTime;
	public static float ballHitTravelling_SpentTime;
	public static float ballReturningBack_SpentTime;
	public static float ballCaught_SpentTime;
	public static float Umpire_SpentTime;
	public static float Replay_SpentTime;
	public static float deltaStateTime = 0 ;


	/// <summary>
	/// Returns the state constant for 0 through 9 and null for any other value, the inverse of
	/// getHashFromState.
	/// </summary>
	public static string getStateFromHash(int hash){

		switch(hash){
		case 0:
			return beginState;
		case 1:
			return bowlerWaiting;
		case 2:
			return bowlerRuning; 
		case 3:
			return ballDelivered;

		case 4:
			return batsmanReactionComplete;
		case 5:
			return ballHitTravelling;
		case 6:
			return ballReturningBack;
		case 7:
			return ballCaught;
		case 8:
			return InningStates.Umpire;
		case 9:
			return InningStates.Replay;
		default:
			return null;
		}


	}

	/// <summary>
	/// Parses the text after the first underscore, so "bowlerWaiting_1" gives 1; a string with no
	/// underscore or a non-numeric second part throws.
	/// </summary>
	public static int getHashFromState(string state){
		return int.Parse (state.Split ('_') [1]);
	}
}
