/*
 * Spawns agent objects at a fixed interval beside its own position and scrolls itself along X with
 * the shared world movement. Spawn timing, the agent cap and world bounds come from
 * GlobalLogicScript statics, and each spawn raises the shared active-agent count.
 */
using UnityEngine;


public class AgencyScript : MonoBehaviour
{
    public GameObject Agent;

    /// <summary>
    /// Time of the next spawn attempt; Start pushes it one interval ahead so no spawn happens on
    /// the first frame.
    /// </summary>
    float _NextAction = -1.0f;

    void Start()
    {
        _NextAction = Time.time + GlobalLogicScript.AgencyActionRate;
    }

    void Update()
    {
        float posX = gameObject.transform.localPosition.x;

        if (Time.time > _NextAction)
        {
            _NextAction = Time.time + GlobalLogicScript.AgencyActionRate;
            if (GlobalLogicScript.CurrentActiveAgents < GlobalLogicScript.TotalAgentsThisLevel)
            {
                GlobalLogicScript.CurrentActiveAgents++;
                // Integer Random.Range excludes its upper bound, so this gives -1 or 0, and 0
                // becomes 1.
                int direction = Random.Range(-1, 1);
                if (direction == 0)
                {
                    direction = 1;
                }
                float extra = (direction != 0) ? -1.0f : 1.0f;
                GameObject agent = Instantiate(Agent, new Vector3(gameObject.transform.localPosition.x + extra, gameObject.transform.localPosition.y, -6.0f), default(Quaternion)) as GameObject;
                AgentManScript agentObj = agent.GetComponent<AgentManScript>();
                agentObj.Activate(direction);
            }
        }

        // Simple movement forwards, distance/time
        float calcX = posX + ((0.5f * GlobalLogicScript.MovementSpeed) * GlobalLogicScript.MovementDirection * -1.0f);
        // Crossing either bound jumps straight to the opposite bound, dropping any overshoot.
        if (calcX < GlobalLogicScript.MinWorldX)
        {
            calcX = GlobalLogicScript.MaxWorldX;
        }
        if (calcX > GlobalLogicScript.MaxWorldX)
        {
            calcX = GlobalLogicScript.MinWorldX;
        }

        gameObject.transform.localPosition = new Vector3(calcX, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
    }
}
