/*
 * These are button handlers for the main menu: they show the tutorial or credits panel, hide the
 * credits, or load the principal scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MENU : MonoBehaviour
{
    [SerializeField] private GameObject painelCreditos;
    [SerializeField] private GameObject TUTURIAL;

    void Start()
    {
        
    }

    public void Iniciar(){
        TUTURIAL.SetActive(true);

    }

    public void Jogar(){
        SceneManager.LoadScene("principal");
    }
    public void Creditos(){
        painelCreditos.SetActive(true);
    }

    public void Ok(){
        painelCreditos.SetActive(false);
    }


}
