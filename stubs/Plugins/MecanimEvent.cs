// Stand-in for the MecanimEvent plug-in: only named by the game's EventContext, so it is empty.
public class MecanimEvent { }
