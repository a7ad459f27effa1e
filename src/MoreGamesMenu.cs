/*
 * Lays out the assigned grid once at start.
 */
using UnityEngine;

public class MoreGamesMenu : MonoBehaviour
{
    public UIGrid grid;
  
    void Start()
    {
        this.grid.Reposition();
    }
}
