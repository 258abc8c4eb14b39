using UnityEngine;

/// <summary>
/// Reports a missing reference or setting in the scene.
/// </summary>
public class ErrorManager
{
    public void ShowErrorMessage(string message)
    {
        Debug.LogError(message);
    }
}
