/*
 * Runs a two-choice arithmetic quiz. GenerateNewEquation picks operands and an operator, writes
 * the equation, stores the answer and puts it at random on one of two buttons, with a different
 * wrong value on the other. CheckAnswer receives a button label and compares its text with the
 * stored answer. It then counts the result and either ends the level through
 * Gameplay_Script_Handler.gsh or shows a one-second alert before the next question.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class QuizScreenHandler : MonoBehaviour
{
    private enum Operators
    {
        Plus = 0,
        Minus = 1,
        Multiply = 2
    }

    //UI reference 
    public Text EquationText;
    public Text RightAnwerByUserText;
    public Text WrongAnswerByUserText;
    public Button Option1;
    public Button Option2;

    public GameObject AlertRight;
    public GameObject AlertWrong;
    public GameObject QuestionPanel;
    public GameObject mQuizScreen;

    //Logic
    private int mOperand1; //Number generater randomlly on left hand side.
    private int mOperand2; //Number generater randomlly on right hand side.
    private int mOperator; //Generate random operator to choose.

    //For Storing the answer user is left with!
    private int mAnswer;
    private GameObject WrongRef;
    private GameObject RightRef;

    private int RightAnswerCount;
    private int WrongAnswerCount;
    private int TotalQuestions;

    void Start()
    {
        RightAnswerCount = 0;
        WrongAnswerCount = 0;
        TotalQuestions = 0;
        GenerateNewEquation();
    }

    // Generates new random equation.
    public void GenerateNewEquation()
    {
        // Integer Random.Range excludes its upper bound, so both operands lie in 1 to 19.
        mOperand1 = Random.Range(1, 20);
        mOperand2 = Random.Range(1, 20);
        // Rerolling until the second operand is not larger keeps subtraction from going negative;
        // for example 7 and 12 rerolls the 12, while 7 and 7 gives 0.
        while (mOperand2 > mOperand1)
        {
            mOperand2 = Random.Range(1, 20);
        }
        // Values 1 to 99 modulo 3 give 0, 1 or 2, matching Plus, Minus and Multiply, with 33 draws
        // landing on each.
        mOperator = Random.Range(1, 100) % 3;

        EquationText.text = BuildEquation();
        CalculateRightAnswer();
        SetOptions();

        TotalQuestions++; //Increment when Qustions is being genratet.
    }
    private string BuildEquation()
    {
        return string.Format(" {0} {1} {2} = ?", mOperand1, GetSymbol(), mOperand2);
    }

    //Function that returns a string which will be use as equation's operator.
    private char GetSymbol()
    {
        if (mOperator == (int)Operators.Plus)
        {
            return '+';
        }
        else if (mOperator == (int)Operators.Minus)
        {
            return '-';
        }

        // Any value other than Plus or Minus falls through to the multiplication sign.
        return 'x';
    }

    private void CalculateRightAnswer()
    {
        if (mOperator == (int)Operators.Plus)
        {
            mAnswer = mOperand1 + mOperand2;
        }

        else if (mOperator == (int)Operators.Minus)
        {
            mAnswer = mOperand1 - mOperand2;
        }

        else if (mOperator == (int)Operators.Multiply)
        {
            mAnswer = mOperand1 * mOperand2;
        }

    }
    private void SetOptions()
    {
        // The wrong option is drawn from 1 to 49 and rerolled only if it equals the answer;
        // answers above 49, such as 12 x 9 = 108, can never match it.
        int wrongAnswer = Random.Range(1, 50);
        while (wrongAnswer == mAnswer)
        {
            wrongAnswer = Random.Range(1, 50);
        }

        // An odd draw from 1 to 99, 50 of the 99 values, puts the right answer on Option1;
        // otherwise it goes on Option2.
        if (Random.Range(1, 100) % 2 == 1)
        {
            // Each button's label is its first child's Text component, and CheckAnswer later reads
            // that same text.
            Option1.gameObject.transform.GetChild(0).GetComponent<Text>().text = mAnswer.ToString();
            Option2.gameObject.transform.GetChild(0).GetComponent<Text>().text = wrongAnswer.ToString();
            RightRef = Option1.gameObject;
            WrongRef= Option2.gameObject;
        }

        else
        {
            Option2.gameObject.transform.GetChild(0).GetComponent<Text>().text = mAnswer.ToString();
            Option1.gameObject.transform.GetChild(0).GetComponent<Text>().text = wrongAnswer.ToString();
            RightRef = Option2.gameObject;
            WrongRef = Option1.gameObject;
        }
    }

    public void CheckAnswer(Text value)
    {
        // The answer is matched by its string form, so the Text passed in must be the button label
        // set in SetOptions.
        if (value.text.Equals(mAnswer.ToString()))
        {
            RightAnswerCount++;
            // The sixth right answer completes the level.
            if (RightAnswerCount >= 6)//return the finished result.
            {
                StartCoroutine(Gameplay_Script_Handler.gsh.initFadeToBlack(1));
                Gameplay_Script_Handler.gsh.level_complete_dailoug(3);
                mQuizScreen.SetActive(false);
            }
            else {
                StartCoroutine(ChangeQuestion(1));
            }
      

        }

        else
        {
           WrongAnswerCount++;
            // The second wrong answer fails the level; the first only moves on to a new question.
            if(WrongAnswerCount == 2)
            {
                StartCoroutine(Gameplay_Script_Handler.gsh.initFadeToBlack(1));
                Gameplay_Script_Handler.gsh.level_fail_dailoug();
                mQuizScreen.SetActive(false);
            }
            else
            StartCoroutine(ChangeQuestion(0));
        }

       

    }
    IEnumerator ChangeQuestion(int value)
    {
        if (value == 1)
        {
            QuestionPanel.SetActive(false);
            AlertRight.SetActive(true);
            // The question panel stays hidden during the one-second alert and comes back only
            // after the new equation and the counters are set.
            yield return new WaitForSeconds(1);
            AlertRight.SetActive(false);
            GenerateNewEquation();
            UpdateAnswerByUserText();
            QuestionPanel.SetActive(true);
        }
        if (value == 0)
        {
            QuestionPanel.SetActive(false);
            AlertWrong.SetActive(true);
            Handheld.Vibrate();
            yield return new WaitForSeconds(1);
            AlertWrong.SetActive(false);
            UpdateAnswerByUserText();
            GenerateNewEquation();
            QuestionPanel.SetActive(true);
        }

    }

    private void UpdateAnswerByUserText()
    {
        RightAnwerByUserText.text = string.Format("RIGHT ANSWERS {0}/6", RightAnswerCount);
        WrongAnswerByUserText.text = string.Format("WRONG ANSWERS {0}/6", WrongAnswerCount);
    }
}
