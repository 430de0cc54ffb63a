/*
 * Fakes progress for bot players by posting simulated results through GameRPCs. refreshTournaments
 * picks one tournament and, if its bot matches lag the pace implied by its duration, posts random
 * scores for one unplayed bot match. refreshOutbox picks a challenge and, at random or inside set
 * time windows, has a bot receiver reject it, or accept and complete it with generated stats.
 * Server replies are written back into the caller's list.
 */
using System;
using System.Collections.Generic;
using Nakama;
using UnityEngine;

public class BotSimulator
{

	public BotSimulator ()
	{
	}

	/// <summary>
	/// Users with no strategy entry count as humans.
	/// </summary>
	private static bool isBot ( MpTournament mpT, string user_id)
	{

		for(int i = 0;i <mpT.strategy.Count;i++)
		{
			if (mpT.strategy [i].user_id == user_id) {
				return mpT.strategy[i].is_bot;
			}
		}
		return false;
	}

	public static void refreshTournaments(List<MpTournament> tournamnents)
	{
		Debug.Log ("refreshTournaments");
		// The stored seed plus 1 or 2 (the int Range excludes 3), taken modulo the count: seed 0,
		// roll 2 and three tournaments gives index 2.
		var random_seed = PlayerPrefs.GetInt("BotSimulatorSeed",0);
		random_seed += UnityEngine.Random.Range(1, 3);
		if (tournamnents.Count == 0)
						return;
		random_seed %= tournamnents.Count;
		Debug.Log ("refreshTournaments:: " + random_seed);
		refreshTournamentBotScores(tournamnents[random_seed]);
	}
		

	private static void refreshTournamentBotScores (MpTournament mpT, bool forceImmediateUpdate = false){
		Debug.Log ( "refreshTournamentBotScores()" + mpT.tournament_id);
		    if (!forceImmediateUpdate) {
				// The target pace spreads the matches over 80% of tournament_duration scaled by
				// 1000. The bot pace divides getTotalBotMatches(true) by the time since start_at
				// (also scaled by 1000), jittered by up to 300000 either way and clamped to at
				// least 0.1 so the divisor stays positive. A match is simulated only when bots are
				// behind.
				var simulationFrequency = (mpT.matches.Count / (((float)mpT.config.tournament_duration) * 1000f *.8f));
				var totalBotMatches = mpT.getTotalBotMatches (true);
				var botSimulatedFrequency = (totalBotMatches / (Mathf.Clamp(NkSessionMgr.mgr._client.ServerTime - mpT.start_at*1000L + UnityEngine.Random.Range (-300000, 300000),.1f,float.MaxValue)));
				if (botSimulatedFrequency >= simulationFrequency)
						return;
		    }
				Debug.Log ("UPDATING BOT MATCH");
				// Visits every match once from a random start, wrapping around: with 5 matches and
				// start 3 it visits 3, 4, 0, 1, 2. Only the first unplayed bot match found is
				// simulated.
				var randomStart = UnityEngine.Random.Range(0, mpT.matches.Count);
				for (var index = 0; index < mpT.matches.Count; index++) {
						if (index + randomStart >= mpT.matches.Count)
								randomStart -= mpT.matches.Count;
						var match = mpT.matches[index+randomStart];
						if (match.result == "notplayed" && isBot(mpT, match.user_id)) {

							// Runs are 7 to 10 per over, truncated, so 5 overs gives 35 to 50. A
							// coin flip puts the AI total below on a win or above on a loss, by 1
							// plus a small random share: 40 runs and a win gives 40 - 1 - 40*0.07
							// = 36.2, so 36.
							float simulatedRuns = (int)(mpT.config.no_of_overs * UnityEngine.Random.Range(7f, 10f));
							float simulatedAiRuns;
							bool won = (UnityEngine.Random.Range(0, 2) < 1);
							if (won) {
								simulatedAiRuns = (int)(simulatedRuns - 1f - simulatedRuns * UnityEngine.Random.Range(0.1f, 0.05f));
							} else {
								simulatedAiRuns = (int)(simulatedRuns + 1f + simulatedRuns * UnityEngine.Random.Range(0.1f, 0.05f)); 
							}
							// The other figures are fixed fractions of the total. For 40 runs:
							// 40/16 = 2, 40/36 = 1, both random ranges have an upper bound of 0
							// and so yield 0, and 40/50 = 0.
							var user = new User(match.user_id, (int)simulatedRuns, 
								mpT.config.no_of_overs *6,
								(int)((simulatedRuns) / 4.0f / 4.0f),
								(int)((simulatedRuns) / 6.0f / 6.0f),
								UnityEngine.Random.Range(0, (int)(simulatedRuns/ 3.0f/50.0f)),
								UnityEngine.Random.Range(0, (int)(simulatedRuns/ 2.0f/100.0f)),
								(int)((simulatedRuns)/50.0f)
							);

							var ai = new Ai(match.ai_id, (int)simulatedAiRuns, 
								mpT.config.no_of_overs *6,
								(int)((simulatedAiRuns) / 4.0f / 4.0f),
								(int)((simulatedAiRuns) / 6.0f/6.0f),
								UnityEngine.Random.Range(0, (int)(simulatedAiRuns/ 3.0f/50.0f)),
								UnityEngine.Random.Range(0, (int)(simulatedAiRuns/ 2.0f/100.0f)),
								(int)((simulatedAiRuns)/50.0f) 
							);

							string result;
	
								// A margin of exactly 1 uses "RUN", otherwise "RUNS", e.g. "WON BY
								// 4 RUNS".
								result = won ? "WON BY " + (int)(simulatedRuns - simulatedAiRuns) + ((simulatedRuns - simulatedAiRuns) == 1 ? " RUN" : " RUNS") : 
									"LOST BY " + (int)(simulatedAiRuns - simulatedRuns) + ((simulatedAiRuns - simulatedRuns) == 1 ? " RUN" : " RUNS");
								var postToLeaderboardRequest = new PostToLeaderboard (user, ai, result, mpT.tournament_id, match.match_id);
								// The reply is only logged and errors are ignored, so the caller
								// learns nothing about the outcome.
								GameRPCs.instance.RPC_PostToLeaderboard (NkSessionMgr.mgr._client, postToLeaderboardRequest, (MpTournament mptournament) => {
									Debug.Log("POSTED BOT SCORE!!!!!");
									},
									(INError err) => {});
							return;
						}
					}
			
	}


	public static void refreshOutbox(List<MpChallenge> challenges,Action success)
	{
		Debug.Log ("refreshOutbox");
		var random_seed = PlayerPrefs.GetInt("BotSimulatorSeed",0);
		random_seed += UnityEngine.Random.Range(1, 3);
		// An empty list returns here without calling success.
		if (challenges.Count == 0)
						return;
		random_seed %= challenges.Count;
		Debug.Log ("refreshChallenges:: " + random_seed);

		int index = random_seed;
		// Circular search for the first "started" challenge from the seeded index. If there is
		// none, index ends on the last one scanned, and the later state check skips it.
		for (int i = 0; i < challenges.Count; i++) {
			index = (random_seed + i) % challenges.Count;
			if (challenges [index].state == "started") {

				break;
			}
		}

		var mpC =  challenges[index];
		var duration = (int) (mpC.expired_at - mpC.started_at);
		// Seconds left, with ServerTime divided by 1000 to match expired_at. Besides a roll of 1
		// to 5 out of 99, an update happens inside windows. For a 3600-second challenge these are
		// over 2520 seconds left, 1800–2700, 1440–1620, 1080–1260 and 300–900.
		var timeRemaining = (int)(mpC.expired_at - NkSessionMgr.mgr._client.ServerTime / 1000);
		if ( UnityEngine.Random.Range(1, 100)<6 ||  (timeRemaining > 300 && timeRemaining < 900) 
			|| (timeRemaining > 300 && timeRemaining < 360) 
			|| (timeRemaining > duration * .3 && timeRemaining < duration * .35) 
			|| (timeRemaining > duration * .4 && timeRemaining < duration * .45) 
			|| (timeRemaining > duration * .5 && timeRemaining < duration * .75) 
			|| (timeRemaining > duration * .7) )  
		{
			Debug.Log ("Updating challenge>>");
			refreshOutboxChallengeScore(index,challenges,mpC,success);
		}
		else
			success ();

	}

	private static void refreshOutboxChallengeScore(int challengeIndex,List<MpChallenge> challenges, MpChallenge mpChallenge ,Action success)
	{

		if ( !mpChallenge.c_receiver.is_bot ) {
			Debug.Log ("refreshOutboxChallengeScore() : NOT A BOT! ");
			success();
			return;
		}

		if (mpChallenge.state != "started") {
			Debug.Log ("start != started ");
			success ();
			return;
		}
		// Range(0, 7) yields 0 to 6, so a bot rejects one time in seven.
		var rejectChallenge = UnityEngine.Random.Range (0, 7) >= 6;

		if (rejectChallenge) {
						Debug.Log ("RPC_RejectChallenge(): request sent");
						GameRPCs.instance.RPC_RejectChallenge (NkSessionMgr.mgr._client, 
			                                      mpChallenge.challenge_id,
			                                      (MpChallenge challengeRes) => {
								if (challengeRes != null) {
										Debug.Log ("RPC_RejectChallenge(): response success, data" + JsonUtility.ToJson (challengeRes));
										challenges [challengeIndex] = challengeRes;
								} 
								else {
										Debug.Log ("RPC_RejectChallenge(): response success but failed");
								}
								success ();
						},
						(INError error) => {
								Debug.Log ("RPC_RejectChallenge(): response error");
								success ();
						});
		} else {
			Debug.Log("RPC_AcceptChallenge(): request sent");
			GameRPCs.instance.RPC_AcceptChallenge(NkSessionMgr.mgr._client, 
			                                       mpChallenge.challenge_id,
			                                      (MpChallenge challengeRes) => {
				Debug.Log("RPC_AcceptChallenge(): response succes");
				if (challengeRes != null) {
					mpChallenge = challengeRes;
					challenges[challengeIndex] = challengeRes;
					completeChallenge(challengeIndex,challenges,challengeRes,success);
				} 
				else  {
					Debug.Log ("RPC_AcceptChallenge(): response success but error");
					success ();
				}
			},
			(INError error) => {
				Debug.Log("RPC_AcceptChallenge(): response error");
				success ();
			});

		}
	}
	private static void completeChallenge(int challengeIndex, List<MpChallenge> challenges, MpChallenge mpC,Action success)
	{
		int answered = PlayerPrefs.GetInt ("Bot.wins",10);
				int correct = PlayerPrefs.GetInt ("Bot.wins",10);
		// From 17 to 32 runs: above the target, the score becomes target plus 1 or 2. Otherwise it
		// is cut to 70% and, if still over 20, lowered by 10: 32 against a target of 40 gives 22,
		// then 12.
		int runForFours = UnityEngine.Random.Range(17, 33);
		int sixes = UnityEngine.Random.Range(0, 4);
		
		if (runForFours > mpC.c_receiver.challenge_match.target)
		{
			runForFours = mpC.c_receiver.challenge_match.target + UnityEngine.Random.Range(1, 3);
			sixes = UnityEngine.Random.Range(0, 4);
		} else
		{
			sixes = UnityEngine.Random.Range(2,4);
			runForFours = (int)(runForFours * 0.7f);
			if (runForFours > 20)
			{
				runForFours -= 10;
			}
		}

		int totalRuns = runForFours;
		var user_id = mpC.c_receiver.user_id;
		var amt_x = (int)(runForFours / 2f) % 4 ;
		var amt_4 = (int)(runForFours / 2) % 6;
		// For 12 runs with 2 sixes: amt_x = 6 % 4 = 2 and amt_4 = 6 % 6 = 0, so amt_1 = 2 + 0 +
		// (12 - 8) - 1 + 2 = 7. Results of 0 or less become 10 or 11; results above 12 become 11
		// or 12.
		int amt_1 = (amt_x + amt_4 + (totalRuns - (amt_x * 4 + amt_4 * 6)) - 1+sixes);
		amt_1 = (amt_1 > 0) ? amt_1 : UnityEngine.Random.Range(10,12);
		amt_1 = (amt_1 > 12 ) ? UnityEngine.Random.Range(11,13) : amt_1;
		var amt_0 = 0;
		var amt_wide = 0;
		var state = "played";
		var challenge_id = mpC.challenge_id;
		var match_id = mpC.c_receiver.challenge_match.match_id;
		var cpr = new CompleteChallengeRequest(totalRuns,amt_1,user_id,amt_x,amt_4,amt_0,amt_wide,sixes,state,challenge_id,match_id);
		Debug.Log( "RPC_CompleteChallenge(): request sent . data: " + JsonUtility.ToJson(cpr));

		GameRPCs.instance.RPC_CompleteChallenge(NkSessionMgr.mgr._client, cpr, (MpChallenge mpchallengeData ) => {
			Debug.Log("RPC_CompleteChallenge(): response success");
			// Both outcomes call success; only a server reply replaces the list entry.
			challenges[challengeIndex] = mpchallengeData;
			success ();

		}, (INError error) => {
			Debug.Log("RPC_CompleteChallenge(): response error");
			success ();
		},null);
	}

}
