/*
 * Drives the material's _Amount float up from 0 at m_fDestruktionSpeed per second and wraps it
 * back to 0 at 1.5. With the default 0.1, one cycle takes 15 seconds.
 */
using UnityEngine;

public class Timed : MonoBehaviour
{
    public Material m_Mat;
    public float m_fTime;
    public float m_fDestruktionSpeed = 0.1f;
    
    void Start()
    {
        m_Mat = GetComponent<Renderer>().material;
    }

    void Update()
    {
        m_fTime += Time.deltaTime * m_fDestruktionSpeed;
        if (m_fTime >= 1.5f)
        {
            m_fTime = 0;
        }
        m_Mat.SetFloat("_Amount", m_fTime);
    }
}
