using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sends the kid along his way (on the object tagged Player, beside its NavMeshAgent).
/// </summary>
public class Nav : MonoBehaviour
{
    private NavMeshAgent agent;

    /// <summary>
    /// Where the kid is going
    /// </summary>
    private Transform destination;

    // Use this for initialization
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
    }

    /// <summary>
    /// Sends the kid to one of the positions, picked at random.
    /// </summary>
    /// <param name="navPos"></param>
    public void RandomSetDestination(List<Transform> navPos)
    {
        destination = navPos[Random.Range(0, navPos.Count)];
        if (agent.enabled)
        {
            agent.SetDestination(destination.position);
        }
    }

    public void NavigationPause()
    {
        agent.enabled = false;
    }

    /// <summary>
    /// Turns the agent back on and sends the kid on to where he was going.
    /// </summary>
    public void NavigationContinue()
    {
        agent.enabled = true;
        if (destination != null)
        {
            agent.SetDestination(destination.position);
        }
    }
}
