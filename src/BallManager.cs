/*
 * Bowls balls in a loop and scores each one from the timing of the batsman's swing. StartPitching
 * starts the Pitch coroutine by its name, so StopPitching can stop it by the same name. Each pass
 * waits TimeBetweenBalls, resets stumps and ball, then opens the shot window on BatManager for
 * FlightTime seconds and closes it. BallArrived then counts the ball. A swing turns into runs, hit
 * counters, score and a celebration that ends a second later, while no swing knocks the stumps and
 * costs a wicket. The score and wickets live in GameManager, and the overs shown live in
 * GUIManager.
 */
using System;
using System.Collections;
using UnityEngine;

public class BallManager : MonoBehaviour
{
    /// <summary>
    /// Counts every BallManager that has started; only the first claims myInstance, and later ones
    /// just log a warning.
    /// </summary>
    static int instances;
    static BallManager myInstance = null;
    public static BallManager Instance
    {
        get
        {
            if (myInstance == null)
            {
                // Falls back to a scene search when Instance is read before any Start has run.
                myInstance = FindObjectOfType(typeof(BallManager)) as BallManager;
            }
            return myInstance;
        }
    }

    public Vector3 origPos;
    public float TimeBetweenBalls = 2.5f;
    public float FlightTime = 2f;

    // Five equal parts of the flight: the later the swing, the more runs.
    static readonly int[] RunsByTiming = { 1, 2, 3, 4, 6 };

    void Start()
    {
        try
        {
            instances++;
            if (instances > 1)
            {
                Debug.Log("Warning: There are more than one BallManager at the level");
            }
            else
            {
                myInstance = this;
            }
            origPos = transform.position;
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    public void StartPitching()
    {
        StartCoroutine("Pitch");
    }

    public void StopPitching()
    {
        // Stopping mid-flight drops that ball: BallArrived never runs, so it is neither counted
        // nor scored.
        StopCoroutine("Pitch");
        // Closes the shot window and clears any swing, so a tap made while stopped cannot score on
        // the next ball.
        BatManager.Instance.CanPlayShot = false;
        BatManager.Instance.IsSwinging = false;
    }

    public void ResetBall()
    {
        transform.position = origPos;
        GetComponent<Rigidbody2D>().Sleep();
    }

    public void StopStopCelebrationRoutine()
    {
        StopCoroutine("StopCelebration");
    }

    private IEnumerator Pitch()
    {
        while (true)
        {
            yield return new WaitForSeconds(TimeBetweenBalls);
            StumpManager.Instance.ResetStumps();
            ResetBall();
            Debug.Log("Ball bowled: tap to play the shot!");
            float bowledAt = Time.time;
            BatManager.Instance.CanPlayShot = true;
            // Taps only count as shots while CanPlayShot is true, which is this FlightTime window.
            yield return new WaitForSeconds(FlightTime);
            BatManager.Instance.CanPlayShot = false;
            BallArrived(bowledAt);
        }
    }

    private void BallArrived(float bowledAt)
    {
        try
        {
            GameManager.Instance.BallsBowled++;
            GUIManager.Instance.DisplayOvers();
            if (BatManager.Instance.IsSwinging)
            {
                // Splits the time from bowling to swing into equal fifths of FlightTime and clamps
                // the result to 0..4. With FlightTime 2, a swing 1.5 s after bowling gives
                // (int)(1.5 / 2 * 5) = 3, which scores RunsByTiming[3] = 4; a swing at exactly 2 s
                // gives 5, clamped to 4, which scores 6.
                int part = Math.Max(0, Math.Min(RunsByTiming.Length - 1, (int)((BatManager.Instance.SwingTime - bowledAt) / FlightTime * RunsByTiming.Length)));
                // A super ball scores 6 whatever the timing.
                int runs = GameManager.Instance.IsSuperBall ? 6 : RunsByTiming[part];
                // Runs can only be 1, 2, 3, 4 or 6 here, so each hit raises exactly one counter.
                switch (runs)
                {
                    case 1:
                        GameManager.Instance.OneHitCount++;
                        break;
                    case 2:
                        GameManager.Instance.TwoHitCount++;
                        break;
                    case 3:
                        GameManager.Instance.ThreeHitCount++;
                        break;
                    case 4:
                        GameManager.Instance.FourHitCount++;
                        break;
                    case 6:
                        GameManager.Instance.SixHitCount++;
                        break;
                }
                GameManager.Instance.IncreaseScore(runs);
                if (runs >= 4)
                {
                    GUIManager.Instance.StartPeopleAnimation(runs);
                }
                // The coroutine waits one second and then sets the player's Action back to 0.
                StartCoroutine("StopCelebration");
            }
            else
            {
                StumpManager.Instance.KnockStumps();
                GameManager.Instance.ReduceWicketCheckGameOver();
            }
            // Clears the swing so it cannot carry over to the next ball.
            BatManager.Instance.IsSwinging = false;
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    private IEnumerator StopCelebration()
    {
        yield return new WaitForSeconds(1f);
        BatManager.Instance.PlayerAnimator.SetInteger("Action", 0);
    }
}
