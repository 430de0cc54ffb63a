/*
 * Queues umpire commentary clips and plays them one after another on a single AudioSource, while
 * nudging crowd noise through CrowdSoundModulator. Game code calls the event methods (dot ball,
 * good hit, four, six, innings and match end), which pick a clip from the shared
 * CommentrySoundPack. They either append it with playAudio or replace the queue with
 * clearBufferAndPlay. Update starts the head of the queue whenever the source is idle, and runs an
 * optional fade-out that ends by clearing the queue. Callers reach it through a static instance
 * kept across scene loads, and CommentrySoundPack.csp must exist before any event method runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CommentryAudio: MonoBehaviour {
    public static CommentryAudio ca;
    public float bufferLength;
    public AudioSource umpireAudioSource;
    /// <summary>
    /// Counters that the clip pickers add to a random index before taking it modulo the choice
    /// count; k0 serves dotBall and k100 gates the one-bounce four line.
    /// </summary>
    int k0 = 1, k100 = 3;

    /// <summary>
    /// Queued clips in play order, with index 0 next to start; the 5 is only an initial capacity,
    /// not a limit.
    /// </summary>
    public List<AudioClip> playBuffer = new List<AudioClip>(5);

    /// <summary>
    /// Keeps one instance: a second copy destroys itself and its GameObject, while a repeated Awake
    /// on the existing instance only resets the early-innings flag.
    /// </summary>
    private void Awake() {
        if(ca != null) {
            if(ca != this) {
                Destroy(this);
                DestroyImmediate(this.gameObject);
            } else {
                hasBattingLongSentenceEarlyPlayed = false;
            }

            return;
        }

        DontDestroyOnLoad(this);
        ca = this;
        umpireAudioSource = GetComponent<AudioSource>();
    }

    public void Start() {
        bufferLength = 0;
        hasBattingLongSentenceEarlyPlayed = false;
    }

    /// <summary>
    /// Appends a clip and adds its length to bufferLength, a rough count of queued seconds that
    /// Update runs down each frame.
    /// </summary>
    public void playAudio(AudioClip ac) {
        playBuffer.Add(ac);
        bufferLength += ac.length;
    }

    /// <summary>
    /// Drops everything queued and stops the current clip, then queues only ac; Update starts it on
    /// the next frame because the source is then idle.
    /// </summary>
    public void clearBufferAndPlay(AudioClip ac) {
        clearBufferAndStop();
        playBuffer.Add(ac);
    }

    private bool fadeAndStop = false;
    private float oneByfadeDuration;
    private float fadeVolume;

    /// <summary>
    /// With withFade and a positive duration this only arms the fade: Update lowers the volume by
    /// 1/duration per second from the current level, and clears the queue once it passes zero. From
    /// volume 1 and duration 2 that takes about 2 seconds. Otherwise it stops at once.
    /// </summary>
    public void clearBufferAndStop(bool withFade, float duration = 2f) {
        if(withFade && duration > 0) {
            Debug.Log("Fade   ");
            fadeAndStop = withFade;
            oneByfadeDuration = 1 / duration;
            fadeVolume = umpireAudioSource.volume;
        } else {
            clearBufferAndStop();
        }
    }

    public void clearBufferAndStop() {
        playBuffer.Clear();
        bufferLength = 0;
        umpireAudioSource.Stop();
    }

    public void Update() {
        // bufferLength counts down by frame time and is held at zero rather than going negative.
        if(bufferLength > 0) {
            bufferLength -= Time.deltaTime;
        } else {
            bufferLength = 0;
        }

        // When the source has finished, the head of the queue is started and removed. Volume is
        // set to 1 or 0 from the sound preference at each start, which also restores full volume
        // after a completed fade.
        if(!umpireAudioSource.isPlaying) {
            if(playBuffer.Count > 0) {
                //Play the first audio in the playBuffer...
                umpireAudioSource.clip = playBuffer[0];
                umpireAudioSource.volume = Prefences.p.IsSoundActive() ? 1 : 0;
                umpireAudioSource.Play();
                playBuffer.RemoveAt(0);
            } else {
                bufferLength = 0;
            }
        }

        // Runs after the playback step, so a clip started this frame during a fade still gets the
        // fading volume.
        if(fadeAndStop) {
            fadeVolume -= Time.deltaTime * oneByfadeDuration;
            if(fadeVolume < 0) {
                fadeVolume = 0;
                fadeAndStop = false;
                clearBufferAndStop();
            } else {
                umpireAudioSource.volume = fadeVolume;
            }
        }
    }

    //--------------------------------------------
    int k1;
    /// <summary>
    /// Always eases the crowd toward 0.15 over 0.3 seconds. It then maybe queues a dot-ball line,
    /// with odds that depend on whether the bat touched this ball (bc) and the previous one
    /// (lastBc).
    /// </summary>
    public void dotBall(BallChar bc, BallChar lastBc) {
        CrowdSoundModulator.csm.SetEnthusiasmTo(0.15f, 0.3f);
        if(!bc.isStruckByBat) {
            if(!lastBc.isStruckByBat) {
                // Both balls missed: the value is uniform over 0 to 8, since integer Random.Range
                // excludes its upper bound, and cases 0 to 4 play. A line is queued 5 times in 9,
                // with the miss line twice as likely as each of the others.
                switch( (++k0 + UnityEngine.Random.Range(0,9)) % 9) {
                    case 0:
                    case 1:
                        // "Owe another miss indeed"
                        playAudio(CommentrySoundPack.csp.OweAnotherMiss);
                        break;
                    case 2:
                        // "the batsman is having a hard time spotting the ball"
                        playAudio(CommentrySoundPack.csp.TheBatsmanIsHavingAHardTimeSpottingTheBall);
                        break;
                    case 3:
                        //- "That’s a dot ball again"
                        playAudio(CommentrySoundPack.csp.ThatsADotBallAgain);
                        break;
                    case 4:
                        // -"One more dot ball in this over.
                        playAudio(CommentrySoundPack.csp.OneMoreDotBallInThisOver);
                        break;
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    default:
                        break;
                }
            } else {
                // Only the previous ball was struck: cases 0 to 3 play, so a line is queued 4
                // times in 9.
                switch((++k0 + UnityEngine.Random.Range(0,9)) % 9) {
                    case 0:
                    case 1:
                        // "the batsman is having a hard time spotting the ball"
                        playAudio(CommentrySoundPack.csp.TheBatsmanIsHavingAHardTimeSpottingTheBall);
                        break;
                    case 2:
                        // -"One more dot ball in this over."
                        playAudio(CommentrySoundPack.csp.OneMoreDotBallInThisOver);
                        break;
                    case 3:
                        //- "That’s a dot ball again"
                        playAudio(CommentrySoundPack.csp.ThatsADotBallAgain);
                        break;
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    default:
                        break;
                }
            }



        } else {
            // This ball was struck: two of the six values play, so a line is queued one time in
            // three.
            switch((++k0 + UnityEngine.Random.Range(0,6)) % 6) {
                case 0:
                    //- "That’s a dot ball again"
                    playAudio(CommentrySoundPack.csp.ThatsADotBallAgain);
                    break;
                case 1:
                    // -"One more dot ball in this over."
                    playAudio(CommentrySoundPack.csp.OneMoreDotBallInThisOver);
                    break;
                case 2:
                case 3:
                case 4:
                case 5:
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// flatMagnitude is the horizontal speed, and a ball rising faster than 0.7 of it counts as
    /// lofted. For example, (0, 12, 10) has a flat speed of 10 and 12 &gt; 7, so it is lofted; its
    /// magnitude of about 15.6 then queues the in-the-air line.
    /// </summary>
    public void goodHit(Vector3 velocity) {
        float flatMagnitude = Mathf.Sqrt(velocity.x*velocity.x + velocity.z*velocity.z);

        // Slow hits under 7 set a mild crowd target first; a later branch may replace it, since
        // SetEnthusiasmTo keeps only the last target.
        if(velocity.magnitude < 7f) {
            CrowdSoundModulator.csm.SetEnthusiasmTo(0.2f, 0.5f);
        }

        if(velocity.y > flatMagnitude * 0.7f) {
            if(velocity.magnitude > 10f) {
                playAudio(CommentrySoundPack.csp.ThisIsInTheAir);

                CrowdSoundModulator.csm.SetEnthusiasmTo(0.3f, 0.6f);

                return;
            }
        } else if(velocity.y < 10f) {
            if(velocity.magnitude > 30f) {
                playAudio(CommentrySoundPack.csp.FantasticShot);

                CrowdSoundModulator.csm.SetEnthusiasmTo(0.45f, 0.4f);

                return;
            } else if(velocity.magnitude > 20f) {
                playAudio(CommentrySoundPack.csp.LovelyShot);

                CrowdSoundModulator.csm.SetEnthusiasmTo(0.35f, 0.4f);

                return;
            } else if(velocity.magnitude > 10f) {
                CrowdSoundModulator.csm.SetEnthusiasmTo(0.15f, 0.4f);

                return;
            } else if(velocity.magnitude < 10f) {
                CrowdSoundModulator.csm.SetEnthusiasmTo(0.12f, 0.2f);

                return;
            }
        }
    }

    /// <summary>
    /// Every four plays drums and raises the crowd. k100 starts at 3 and rises only on one-bounce
    /// fours, so the third such four and every fourth after it gets a special line, chosen 50/50.
    /// All other fours fall through to BattingFour.
    /// </summary>
    public void four(int bounceValue) {
        CrowdSoundModulator.csm.SetEnthusiasmTo(0.4f, 0.4f);
        SfxPlayer.sp.playSound(SfxClips.sp.Drums[0], 0.6f);

        if(bounceValue == 1) {
            if((++k100) % 4 == 2) {
                switch(UnityEngine.Random.Range(0,2)) {
                    case 0:
                        playAudio(CommentrySoundPack.csp.OneBounceAndOverTheBoundary);
                        break;
                    case 1:
                        playAudio(CommentrySoundPack.csp.AulTheWayFor4Runs);
                        break;
                }

                return;
            }
        }

        BattingFour();
    }

    int k2 = 3;
    /// <summary>
    /// Queues a fielding line three times in four, since Random.Range(0,4) returns 0 to 3. The
    /// index is a random slot offset by k1 and wrapped by the array length.
    /// </summary>
    public void NiceFielding2Words() {
        if(UnityEngine.Random.Range(0,4) > 0)
            playAudio(CommentrySoundPack.csp.NiceFieldingStop2Words[
            (UnityEngine.Random.Range(0, CommentrySoundPack.csp.NiceFieldingStop2Words.Length) + ++k1)
                % CommentrySoundPack.csp.NiceFieldingStop2Words.Length]);
    }
    /// <summary>
    /// Same scheme as the fielding line, with its own counter k2.
    /// </summary>
    public void NiceCatchSentence() {
        if(UnityEngine.Random.Range(0,4) > 0)
            playAudio(CommentrySoundPack.csp.NiceCatchSentence[
            (UnityEngine.Random.Range(0, CommentrySoundPack.csp.NiceCatchSentence.Length) + ++k2)
                % CommentrySoundPack.csp.NiceCatchSentence.Length]);
    }

    int k3 = 1;
    public void BattingLongSentenceEarly() {
        // Each picker takes (random slot + incremented counter) modulo the array length, which
        // stays uniform over the array; an empty array would make the modulo divide by zero.
        playAudio(CommentrySoundPack.csp.BattingLongSentenceEarly[
            (UnityEngine.Random.Range(0, CommentrySoundPack.csp.BattingLongSentenceEarly.Length) + ++k3)
                % CommentrySoundPack.csp.BattingLongSentenceEarly.Length]);
    }

    public bool hasBattingLongSentenceEarlyPlayed = false;
    int k4 = 1;
    public void BattingLongSentenceMid2ndInning() {
        playAudio(CommentrySoundPack.csp.BattingLongSentenceMid2ndInning[
            (UnityEngine.Random.Range(0, CommentrySoundPack.csp.BattingLongSentenceMid2ndInning.Length)+ ++k4)
                % CommentrySoundPack.csp.BattingLongSentenceMid2ndInning.Length]);
    }

    public bool hasBBattingLongSentenceMid2ndInningPlayed = false;
    int k5 = 1;
    public void BattingGoodHitNoRuns() {
        playAudio(CommentrySoundPack.csp.BattingGoodHitNoRuns[
            (UnityEngine.Random.Range(0, CommentrySoundPack.csp.BattingGoodHitNoRuns.Length) + ++k5)
                % CommentrySoundPack.csp.BattingGoodHitNoRuns.Length]);
    }
    int k6 = 1;
    public void BattingLooseHitNoRuns() {
        playAudio(CommentrySoundPack.csp.BattingLooseHitNoRuns[
            (UnityEngine.Random.Range(0, CommentrySoundPack.csp.BattingLooseHitNoRuns.Length) + ++k6)
                % CommentrySoundPack.csp.BattingLooseHitNoRuns.Length]);
    }

    int k7 = 1;
    public void BattingFour() {
        playAudio(CommentrySoundPack.csp.BattingFour[
            (UnityEngine.Random.Range(0, CommentrySoundPack.csp.BattingFour.Length) + ++k7)
                % CommentrySoundPack.csp.BattingFour.Length]);
    }

    int k8 = 1;
    public void BattingSix() {
        CrowdSoundModulator.csm.SetEnthusiasmTo(0.45f, 0.4f);
        SfxPlayer.sp.playSound(SfxClips.sp.Drums[0], 0.7f);

        playAudio(CommentrySoundPack.csp.BattingSix[
            (UnityEngine.Random.Range(0, CommentrySoundPack.csp.BattingSix.Length) + ++k8)
                % CommentrySoundPack.csp.BattingSix.Length]);
    }

    int k9 = 1;
    public void BattingRunOut() {
        playAudio(CommentrySoundPack.csp.BattingRunOut[
            (UnityEngine.Random.Range(0, CommentrySoundPack.csp.BattingRunOut.Length) + ++k9)
                % CommentrySoundPack.csp.BattingRunOut.Length]);
    }
    int k10 = 4;
    public void BattingNotPlayed() {
        playAudio(CommentrySoundPack.csp.BattingNotPlayed[
            (UnityEngine.Random.Range(0, CommentrySoundPack.csp.BattingNotPlayed.Length) + ++k10)
                % CommentrySoundPack.csp.BattingNotPlayed.Length]);
    }

    int k11 = 4;
    public void BattingSingle() {
        playAudio(CommentrySoundPack.csp.BattingSingle[
            (UnityEngine.Random.Range(0, CommentrySoundPack.csp.BattingSingle.Length) + ++k11)
                % CommentrySoundPack.csp.BattingSingle.Length]);
    }

    int k12 = 4;
    public void BattingDouble() {
        playAudio(CommentrySoundPack.csp.BattingDouble[
            (UnityEngine.Random.Range(0, CommentrySoundPack.csp.BattingDouble.Length) + ++k12)
                % CommentrySoundPack.csp.BattingDouble.Length]);
    }

    int k13 = 5;
    /// <summary>
    /// In TEST mode the clip comes from Random.Range(1, Length), so index 0 is never used there;
    /// other modes use the usual wrapped pick.
    /// </summary>
    public void InningOverAllOut() {
        if(Match.mmd.gameMode.mode == Mode.TEST) {
            playAudio(CommentrySoundPack.csp.InningOverAllOut[
                UnityEngine.Random.Range(1,CommentrySoundPack.csp.InningOverAllOut.Length)]);
        } else {
            playAudio(CommentrySoundPack.csp.InningOverAllOut[
                (UnityEngine.Random.Range(0, CommentrySoundPack.csp.InningOverAllOut.Length) + ++k13)
                    % CommentrySoundPack.csp.InningOverAllOut.Length]);
        }
    }

    int k14 = 3;
    /// <summary>
    /// Innings-end and match-end lines go through clearBufferAndPlay, so they cut off queued
    /// commentary instead of waiting behind it.
    /// </summary>
    public void InningOverOversFinished() {
        clearBufferAndPlay(CommentrySoundPack.csp.InningOverOversFinished[
            (UnityEngine.Random.Range(0, CommentrySoundPack.csp.InningOverOversFinished.Length) + ++k14)
                % CommentrySoundPack.csp.InningOverOversFinished.Length]);
    }
    int k15;
    /// <summary>
    /// The three match-result pickers share counter k15.
    /// </summary>
    public void MatchOverWon() {
        clearBufferAndPlay(CommentrySoundPack.csp.MatchOverWin1stBatting[
            (UnityEngine.Random.Range(0, CommentrySoundPack.csp.MatchOverWin1stBatting.Length) + ++k15)
                % CommentrySoundPack.csp.MatchOverWin1stBatting.Length]);
    }
    public void MatchOverLoss() {
        clearBufferAndPlay(CommentrySoundPack.csp.MatchOverLoss1stBatting[
            (UnityEngine.Random.Range(0, CommentrySoundPack.csp.MatchOverLoss1stBatting.Length) + ++k15)
                % CommentrySoundPack.csp.MatchOverLoss1stBatting.Length]);
    }
    public void MatchOverTie() {
        clearBufferAndPlay(CommentrySoundPack.csp.MatchOverTie[
            (UnityEngine.Random.Range(0, CommentrySoundPack.csp.MatchOverTie.Length) + ++k15)
                % CommentrySoundPack.csp.MatchOverTie.Length]);
    }

    /// <summary>
    /// Picks one welcome entry, mixing in the rendered frame count and k9 (shared with
    /// BattingRunOut and TeamWalkin). The tutorial and friend matches force entry 0. The entry's
    /// first three clips are queued in order, so each entry needs at least three.
    /// </summary>
    public void StadiumRoamWelcome() {
        int ran;
        ran = (UnityEngine.Random.Range(0,CommentrySoundPack.csp.StadiumRoamWelcome.Length) + ++k9 + UnityEngine.Time.renderedFrameCount)
            % CommentrySoundPack.csp.StadiumRoamWelcome.Length;

        if(TutorialManager.IsFTUEActive) {
            ran = 0;
        }

        if(Match.mmd.gameMode.mode == Mode.FRIEND_MATCH) {
            ran = 0;
        }

        playAudio(CommentrySoundPack.csp.StadiumRoamWelcome[ran].audioClip[0]);
        playAudio(CommentrySoundPack.csp.StadiumRoamWelcome[ran].audioClip[1]);
        playAudio(CommentrySoundPack.csp.StadiumRoamWelcome[ran].audioClip[2]);
    }

    public void TeamWalkin() {
        playAudio(CommentrySoundPack.csp.TeamWalkin[
            (UnityEngine.Random.Range(0, CommentrySoundPack.csp.TeamWalkin.Length) + ++k9 + UnityEngine.Time.renderedFrameCount)
                % CommentrySoundPack.csp.TeamWalkin.Length]);
    }

    /// <summary>
    /// Queues the early-innings line once, until the flag is reset, when totalOvers() equals a
    /// quarter of the match overs (truncated) and the current over holds 3 balls. A 20-over match
    /// triggers at 5, and a 10-over match at 2, since 10/4 = 2.5 truncates to 2.
    /// </summary>
    public void beginStateStarted(Innings innings) {
        // "First 4 overs are getting over soon"
        if( ((int)(Match.mmd.noOfOvers/4f))==innings.overManager.totalOvers() &&
            innings.overManager.currentOver.balls.Count ==3 && !hasBattingLongSentenceEarlyPlayed) {
            BattingLongSentenceEarly();
            hasBattingLongSentenceEarlyPlayed = true;
        }
    }

    /// <summary>
    /// When the previous ball was a dot, this first offers a dotBall line for the current ball.
    /// Then, separately, it queues a no-run line by strike force (below 9 is loose) or a not-played
    /// line if the bat missed, so two lines can be queued.
    /// </summary>
    public void DotBall(BallChar lastBall) {

        if(lastBall.isDot) {
            ca.dotBall(BallInformationHolder.ballInfo.ballchar, lastBall);
        }

        if(Match.mmd.currentInnings.overManager.lastBall.isStruckByBat) {
            if(BallInformationHolder.ballInfo.forceMagnitude < 9f) {
                BattingLooseHitNoRuns();
            } else {
                BattingGoodHitNoRuns();
            }
        } else {
            BattingNotPlayed();
        }

    }
}
