/*
 * Fills the score screen once in Start from Menu's static player data and clock text, then lists
 * the wrong answers that ClickObject gathered in the static list, which Menu.Start clears for each
 * new run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;


public class ScoreInfo : MonoBehaviour {

    public GUISkin GUISkin;
    public Text _name;
    public Text _school;
    public Text _age;
    public Text _class;
    public Text _timeRemaining;
    public Text _wrongAnswers;
    public Sprite[] status;   

    public static List<string> wrongAnswers = new List<string>();

    // Use this for initialization
    void Start () {
        _name.text = "Имя - " + Menu.resultName;
        _age.text = "Возраст - " + Menu.resultAge;
        _school.text = "Школа - " + Menu.resultSchool;
        _class.text = "Класс - " + Menu.resultClass;
        _timeRemaining.text = "Оставшееся время - " + Menu.stime;

        if (wrongAnswers.Count == 0)
        {
            _wrongAnswers.text = $"Вы не допустили ни одной ошибки!\r\nПоздравляем! Вы справились на отлично!";
        }

        else
        {
            // Entries are numbered from 1 and appended to the label's existing text, each on a new
            // line: two entries add "\r\n1. first\r\n2. second".
            for (int i = 0; i < wrongAnswers.Count; i++)
            {
                int num = i + 1;
                _wrongAnswers.text += $"\r\n{num}. {wrongAnswers[i]}";
            }
        }    
    }

    // Update is called once per frame
    void Update () {
    }
}
