// An excavator rotator (tags mainrotator and backrotator): the plain spinner.
public class rotationexcavator : Rotation { }
