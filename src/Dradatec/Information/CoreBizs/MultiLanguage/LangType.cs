/*
 * Defines a two-value language enum with explicitly fixed underlying numbers.
 */
namespace Dradatec.Information.CoreBizs.MultiLanguage
{
    public enum LangType
    {
        /// <summary>
        /// Being 0, zh_cn is also what default(LangType) yields.
        /// </summary>
        zh_cn = 0,
        en_us = 1
    }
}
