/// <summary>
/// One row of the make-up sign-in cost sheet (SigninAddCost); no column is read.
/// </summary>
public class StaticSignAddCost
{
}
