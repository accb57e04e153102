// The game's states, read by the managers, characters, monsters and the talk window.
public enum GameState { Play, Pause, Ready, Event, End, End_Possible, Start, Tutorial }
public enum PlayerState { Normal, Fighting, Death, Stand }
public enum EnemyState { Normal, Fight, Die }
public enum CH_Direction { Left, Right }
public enum Speaker { Swordman, Wizard, Crystal, Box, Both }
/// <summary>
/// None is the first member, so it is the default (0) for an unset Event_Action.
/// </summary>
public enum Event_Action { None, Jump, JumpJump, Attack, Hurt, Die, Charge }
