/*
 * Keeps IState objects in a list used as a last-in, first-out stack. Push appends, Pop and Peek
 * use the last element, and Previous uses the one beneath it. When there are too few states, these
 * return null instead of throwing.
 */
using System.Collections.Generic;
using UnityEngine;

public class StateQueue
{
    private List<IState> _states = new List<IState>();

    public StateQueue()
    {

    }

    public void Push(IState state)
    {
        _states.Add(state);
    }

    public IState Pop()
    {
        if (_states.Count > 0)
        {
            IState state = _states[_states.Count - 1];
            _states.RemoveAt(_states.Count - 1);
            return state;
        }
        return null;
    }

    public IState Peek()
    {
        if (_states.Count > 0)
        {
            return _states[_states.Count - 1];
        }
        return null;
    }

    /// <summary>
    /// Needs at least two states, e.g. with three it returns the second pushed.
    /// </summary>
    public IState Previous()
    {
        if (_states.Count > 1)
        {
            return _states[_states.Count - 2];
        }
        return null;
    }

    public bool NotEmpty()
    {
        return _states.Count > 0;
    }

    /// <summary>
    /// Index 0 is the earliest pushed state, and an index at or past Count returns null.
    /// </summary>
    public IState GetStateAt(int index)
    {
        if (_states.Count > index)
        {
            return _states[index];
        }
        return null;
    }

    public int Count()
    {
        return _states.Count;
    }
}
