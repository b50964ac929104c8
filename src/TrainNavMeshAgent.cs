using UnityEngine;

public class TrainNavMeshAgent : MonoBehaviour {
    public Transform target1;
    UnityEngine.AI.NavMeshAgent agent;
    // Use this for initialization
    void Start () {
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
    }
	
	// Update is called once per frame
	void Update () {
        // Re-targets every frame so the agent follows a moving target.
        agent.SetDestination(target1.position);
    }
}
