/*
 * Tracks hint progress on the current level: the solution, how many moves so far matched it,
 * whether one went wrong, and whether hints are visible. The set of unlocked levels lasts for this
 * component's lifetime and is not cleared by Reset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class HintsModel : SingletonBehaviour<HintsModel>
{
    /// <summary>
    /// -1 makes the first Reset count as a level change and hide hints.
    /// </summary>
    private int currentLevelID = -1;
    private bool mIsVisible;
    private int mCurrentMove;
    private bool mIsCorrect = true;
    private List<Coords> solution;

    private HashSet<int> unlocked = new HashSet<int>();

    public UnityAction<bool> OnVisible;

    public bool CheckAndRegisterMove(Coords move)
    {
        // After one wrong move every later move returns false until Reset. With solution [R, U],
        // the moves R, L, U return true, false, false.
        if (!mIsCorrect || solution == null)
        {
            return false;
        }

        var expectedMove = solution[mCurrentMove];
        // Coords compared with ==, so the move must equal the expected step exactly.
        mIsCorrect = move == expectedMove;
        if (mIsCorrect)
        {
            mCurrentMove++;
        }

        return mIsCorrect;
    }

    public void Unlock()
    {
        unlocked.Add(currentLevelID);
    }

    public void Reset(GameplayModel model)
    {
        var oldLevelId = currentLevelID;
        currentLevelID = model.levelID;
        mCurrentMove = 0;
        mIsCorrect = true;
        solution = model.solution;

        // Restarting the same level keeps visibility. A different level hides hints and raises
        // OnVisible.
        if (currentLevelID != oldLevelId)
        {
            isVisible = false;
        }
    }

    public bool isVisible
    {
        get { return mIsVisible; }
        set
        {
            mIsVisible = value;
            if(OnVisible != null)
            {
                // Listeners are notified on every assignment, even when the value does not change.
                OnVisible(isVisible);
            }
        }
    }

    public int currentMove
    {
        get { return mCurrentMove; }
    }

    public bool isCorrect
    {
        get { return mIsCorrect; }
    }

    public bool isAvailable
    {
        // Hints exist only for levels whose model carries a solution.
        get { return solution != null;  }
    }

    public bool isUnlocked
    {
        get { return unlocked.Contains(currentLevelID); }
    }
}
