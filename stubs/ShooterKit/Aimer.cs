// Stand-in for the shooter kit's Aimer: keeps its object turned toward the target it is given.
using UnityEngine;

public class Aimer : MonoBehaviour
{
	public GameObject m_targetObject;

	void Update()
	{
		if (m_targetObject) transform.LookAt(m_targetObject.transform.position);
	}
}
