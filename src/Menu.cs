/*
 * Draws the start menu with immediate-mode GUI as a three-step flow held in _window: 0 shows start
 * and quit, 1 collects name, school, class and age, and 2 picks the difficulty and loads scene 1.
 * Entered values and the difficulty are copied into static fields so that later scenes, such as
 * ScoreInfo and ClickObject, can read them after the load. Start resets the shared run state: the
 * wrong-answer list, the clock text and the hour, minute and second values that TimerCheck builds
 * its starting time from.
 */
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public GUISkin GUISkin;
    /// <summary>
    /// Latest clock text formatted by TimerCheck as hours:minutes:seconds, read by ClickObject and
    /// ScoreInfo.
    /// </summary>
    public static String stime;
    /// <summary>
    /// The clock carried between scenes: TimerCheck writes these back on each update and reads them
    /// in its Start, so a new level continues from where the previous one stopped.
    /// </summary>
    public static int genHours = 3;
    public static int genMinutes = 0;
    public static int genSeconds = 0;

    private int _window;
    private string _name;
    public static string resultName;
    private bool _checkName;

    private string _school;
    public static string resultSchool;
    private bool _checkSchool;

    private string _age;
    public static string resultAge;
    private bool _checkAge;

    private string _class;
    public static string resultClass;
    private bool _checkClass;

    public Texture2D _checkmark;
    public Texture2D _cross;

    public GameObject _blurImage;

    /// <summary>
    /// Static so the choice survives scene loads; the difficulty window sets them as a pair, so
    /// after any choice exactly one is true.
    /// </summary>
    public static bool _easyLvl = true;
    public static bool _hardLvl = false;


    // Use this for initialization
    void Start()
    {
        ScoreInfo.wrongAnswers.Clear();
        stime = "3:00:00";
        genHours = 3;
        genMinutes = 0;
        genSeconds = 0;
        Destroy(GameObject.Find("Аудио Фон"));
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// OnGUI can run several times per frame for layout and input events, so every call redraws all
    /// controls of the current window and reads button results at once.
    /// </summary>
    void OnGUI()
    {
        GUI.skin = GUISkin;

        if (_window == 0)
        {
            _blurImage.SetActive(false);
            // Window 0 places its buttons from the bottom-right corner; the later windows center a
            // 360 by 320 box and lay rows 60 pixels apart.
            if (GUI.Button(new Rect(Screen.width - 160, Screen.height - 140, 140, 60), "Старт"))
            {
                _window = 1;
            }

            if (GUI.Button(new Rect(Screen.width - 160, Screen.height - 70, 140, 60), "Выход"))
            {
                Application.Quit();
            }
        }

        if (_window == 1)
        {
            _blurImage.SetActive(true);
            GUI.Box(new Rect(Screen.width / 2 - 180, Screen.height / 2 - 160, 360, 320), "Введите ваши данные");
            GUI.Label(new Rect(Screen.width / 2 - 160, Screen.height / 2 - 120, 140, 30), "Введите имя");
            // The private fields start null, so ?? "" hands TextField a string; the last argument
            // caps the length at 20 characters for the name, 10 for the school, 3 for the class
            // and 2 for the age.
            _name = GUI.TextField(new Rect(Screen.width / 2 + 10, Screen.height / 2 - 120, 120, 30), _name ?? "", 20);
            resultName = _name;

            GUI.Label(new Rect(Screen.width / 2 - 160, Screen.height / 2 - 60, 140, 30), "Введите школу");
            _school = GUI.TextField(new Rect(Screen.width / 2 + 10, Screen.height / 2 - 60, 120, 30), _school ?? "", 10);
            resultSchool = _school;

            GUI.Label(new Rect(Screen.width / 2 - 160, Screen.height / 2, 140, 30), "Введите класс");
            _class = GUI.TextField(new Rect(Screen.width / 2 + 10, Screen.height / 2, 120, 30), _class ?? "", 3);
            resultClass = _class;

            GUI.Label(new Rect(Screen.width / 2 - 160, Screen.height / 2 + 60, 140, 30), "Количество лет");
            _age = GUI.TextField(new Rect(Screen.width / 2 + 10, Screen.height / 2 + 60, 120, 30), _age ?? "", 2);
            resultAge = _age;

            // Each row draws a checkmark or cross beside its field and records whether the field
            // is non-empty; whitespace alone counts as filled.
            if (_name != "")
            {
                GUI.DrawTexture(new Rect(Screen.width / 2 + 140, Screen.height / 2 - 120, 30, 30), _checkmark);
                _checkName = true;
            }
            else
            {
                GUI.DrawTexture(new Rect(Screen.width / 2 + 140, Screen.height / 2 - 120, 30, 30), _cross);
                _checkName = false;
            }

            if (_school != "")
            {
                GUI.DrawTexture(new Rect(Screen.width / 2 + 140, Screen.height / 2 - 60, 30, 30), _checkmark);
                _checkSchool = true;
            }
            else
            {
                GUI.DrawTexture(new Rect(Screen.width / 2 + 140, Screen.height / 2 - 60, 30, 30), _cross);
                _checkSchool = false;
            }

            if (_class != "")
            {
                GUI.DrawTexture(new Rect(Screen.width / 2 + 140, Screen.height / 2, 30, 30), _checkmark);
                _checkClass = true;
            }
            else
            {
                GUI.DrawTexture(new Rect(Screen.width / 2 + 140, Screen.height / 2, 30, 30), _cross);
                _checkClass = false;
            }

            if (_age != "")
            {
                GUI.DrawTexture(new Rect(Screen.width / 2 + 140, Screen.height / 2 + 60, 30, 30), _checkmark);
                _checkAge = true;
            }
            else
            {
                GUI.DrawTexture(new Rect(Screen.width / 2 + 140, Screen.height / 2 + 60, 30, 30), _cross);
                _checkAge = false;
            }

            // GUI.Button is evaluated first, so a click with any field empty is consumed and the
            // window stays at 1.
            if (GUI.Button(new Rect(Screen.width / 2 + 10, Screen.height / 2 + 135, 120, 50), "Далее") &&
                _checkClass && _checkAge && _checkName && _checkSchool)
            {
                _window = 2;
            }

            if (GUI.Button(new Rect(Screen.width / 2 - 130, Screen.height / 2 + 135, 120, 50), "Назад"))
            {
                _window = 0;
            }

        }

        if (_window == 2)
        {
            _blurImage.SetActive(true);
            GUI.Box(new Rect(Screen.width / 2 - 180, Screen.height / 2 - 160, 360, 320), "Выберете уровень сложности");
            GUI.Label(new Rect(Screen.width / 2 - 20, Screen.height / 2 - 65, 250, 50), "Легкий\n");
            GUI.Label(new Rect(Screen.width / 2 - 20, Screen.height / 2 + 35, 250, 50), "Тяжелый\n");

            // GUI.Toggle returns its drawn state, so this block reruns on every call while easy is
            // on, and clicking the lit toggle returns false and changes nothing. When hard is
            // clicked, the easy block still runs first, then the hard block overrides it, and the
            // next call draws easy as off.
            if (GUI.Toggle(new Rect(Screen.width / 2 - 70, Screen.height / 2 - 70, 40, 40), _easyLvl, ""))
            {
                _easyLvl = true;
                _hardLvl = false;
            }

            if (GUI.Toggle(new Rect(Screen.width / 2 - 70, Screen.height / 2 + 30, 40, 40), _hardLvl, ""))
            {
                _easyLvl = false;
                _hardLvl = true;
            }

            if (GUI.Button(new Rect(Screen.width / 2 + 10, Screen.height / 2 + 135, 120, 50), "Далее"))
            {
                // Loads scene 1 with the current statics; the entries stay in the private fields,
                // so going back to window 1 shows them again.
                SceneManager.LoadScene(1);
            }

            if (GUI.Button(new Rect(Screen.width / 2 - 130, Screen.height / 2 + 135, 120, 50), "Назад"))
            {
                _window = 1;
            }
        }
    }
}
