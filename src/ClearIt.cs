/*
 * Placeholder behaviour for an InputField. Start records the field's first text as the
 * placeholder. FocusIn clears that text, and FocusLevel puts it back when the field is left empty.
 * A field named "PassWord" masks its input only while it is being edited.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 获取焦点时清空默认文字，失去焦点时还原
/// </summary>
public class ClearIt : MonoBehaviour
{
    private InputField _InputField;
    private string StartValue = string.Empty;
    void Start()
    {
        _InputField = GetComponent<InputField>();
        StartValue = _InputField.text;
       
    }
    /// <summary>
    /// 获取焦点清空
    /// </summary>
    public void FocusIn()
    {
        // Only the untouched starting text is cleared, so anything the user typed survives
        // refocusing.
        if (_InputField.text == StartValue)
        {
            _InputField.text = string.Empty;
            if (_InputField.name == "PassWord")//新增 显示类型
            {
                _InputField.inputType = InputField.InputType.Password;
            }
        }
    }

    /// <summary>
    /// 失去焦点还原
    /// </summary>
    public void FocusLevel()
    {
        if (_InputField.text == string.Empty)
        {
            if (_InputField.name == "PassWord")//新增 显示类型
            {
                _InputField.inputType = InputField.InputType.AutoCorrect;
            }
            _InputField.text = StartValue;
            _InputField.DeactivateInputField();
        }
    }
}
