// A helicopter rotor (tags ffan and bfan): the plain spinner.
public class fanrotation : Rotation { }
