namespace Dradatec.Application
{
    /// <summary>
    /// 一类实体的列表页视图模型的基类(各页的查询条件在派生类中)
    /// </summary>
    public abstract class BaseViewModel<TEntity>
    {
    }
}
