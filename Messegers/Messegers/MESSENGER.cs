/*
 * Declares void Callback delegates for zero to seven arguments; the in marks let a handler taking
 * a base type serve derived types.
 */
namespace Messegers
{
    public delegate void Callback();
    public delegate void Callback<in T>(T arg1);
    /// <summary>
    /// Here U lacks in, so the second type must match exactly.
    /// </summary>
    public delegate void Callback<in T, U>(T arg1, U arg2);
    public delegate void Callback<in T, in U, in V>(T arg1, U arg2, V arg3);
    public delegate void Callback<in T, in U, in V, in K>(T arg1, U arg2, V arg3, K arg4);
    public delegate void Callback<in T, in U, in V, in K, in Z>(T arg1, U arg2, V arg3, K arg4, Z arg5);
    public delegate void Callback<in T, in U, in V, in K, in Z, in X>(T arg1, U arg2, V arg3, K arg4, Z arg5, X arg6);
    public delegate void Callback<in T, in U, in V, in K, in Z, in X, in Y>(T arg1, U arg2, V arg3, K arg4, Z arg5, X arg6, Y arg7);
}
