/*
 * Each frame this shows the random BGM name and a wave effect once three or more islands have been
 * landed and the boat is at sea. The later check clears both whenever isDeaprture is false, so
 * clearing wins when both apply.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicIDController : MonoBehaviour
{
    [SerializeField]private Text musicName;
    [SerializeField]private GameObject musicWave;
    void Start()
    {
    }

    void Update()
    {
        if(MonoSingleton<GameManager>.GetInstance().landIslandCount >= 3 && !MonoSingleton<GameManager>.GetInstance().isLandIsland)
        {
            musicName.text = PersistentSingleton<AudioManager>.Instance.randomBGMID;
            musicWave.SetActive(true);
        }
        if(!MonoSingleton<GameManager>.GetInstance().isDeaprture)
        {
            musicName.text = " ";
            musicWave.SetActive(false);
        }
    }
}
