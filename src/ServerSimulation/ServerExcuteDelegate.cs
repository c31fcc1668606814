namespace ServerSimulation
{
    /// <summary>
    /// A route handler: takes the request body and returns the reply string.
    /// </summary>
    public delegate string ServerExcuteDelegate(string param);
}
