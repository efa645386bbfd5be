using System.Collections.Generic;

/// <summary>
/// A pool of questions, as read from a language's file in Resources.
/// </summary>
[System.Serializable]
public class QuestionList1
{
    public List<Questions> ques;
}
