/*
 * Declares two in-app purchase interfaces: one takes a string result for each of twelve numbered
 * products, the other is initialised with such a receiver and can analyse a result, open a pay
 * window, exit and show more games.
 */
using UnityEngine;

public interface IIAPInvoke
{
    void BuyProduct1(string result);
    void BuyProduct2(string result);
    void BuyProduct3(string result);
    void BuyProduct4(string result);
    void BuyProduct5(string result);
    void BuyProduct6(string result);
    void BuyProduct7(string result);
    void BuyProduct8(string result);
    void BuyProduct9(string result);
    void BuyProduct10(string result);
    void BuyProduct11(string result);
    void BuyProduct12(string result);
};

public interface IIAPAnalysis
{
    void Init(IIAPInvoke iapInvoke);
    void Analysis(string result);
    void ShowPayWindow(string productId, string productName, string cporderId);
    void Exit();
    void ShowMoreGame();
}
