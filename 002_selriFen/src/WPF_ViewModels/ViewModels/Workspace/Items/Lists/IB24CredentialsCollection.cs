using System;
using System.Collections.Generic;
using IBardCore;
using selriFen.WPF_Model.Objects;
using selriFen.WPF_ViewModels.ViewModels;
using WpfUtil.Collections;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace.Items.Lists
{
    /// <summary>
    /// Список с информацией по всем кэшированным аккаунтам iboss24.
    /// </summary>
    public class IB24CredentialsCollection : ModelObservableCollection<IB24CredentialsVM>
    {
        /// <summary>
        /// Инициализирует пустой экземпляр <see cref="IB24CredentialsCollection"/>
        /// </summary>
        public IB24CredentialsCollection()
        {
            
        }

        /// <summary>
        /// Инициализирует экземпляр <see cref="IB24CredentialsCollection"/>.
        /// </summary>
        /// <param name="list">Список с аккаунтами ib24, где каждая запись
        /// явлется записью из локальной базы данных.</param>
        /// <param name="convFunc">Функция, конвертирующая IB24Credentials в IB24CredentialsVM</param>
        public IB24CredentialsCollection(IList<IB24Credentials> list, Func<IB24Credentials, IB24CredentialsVM> convFunc)
        {
            // Converts each stored record with convFunc and adds the result to this collection.
            // The parameterless constructor leaves the collection empty.
            list.AddToObservableCollection(this, convFunc);
        }
    }
}
