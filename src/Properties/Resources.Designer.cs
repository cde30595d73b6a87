namespace IS.DaldeNia.DAL.AdministrativeViolation.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("IS.DaldeNia.DAL.AdministrativeViolation.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SELECT Id,
        ///	       Name
        ///	FROM
        ///	      ArticleViolations where TypePerson=1.
        /// </summary>
        internal static string dbo_ArticleViolationsSet_Table {
            get {
                return ResourceManager.GetString("dbo_ArticleViolationsSet_Table", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на select* from EstablishedTemplate.
        /// </summary>
        internal static string dbo_EstablishedTemplateSet_Table {
            get {
                return ResourceManager.GetString("dbo_EstablishedTemplateSet_Table", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SELECT Id,
        ///	       NormDocument_Id,
        ///	      Name
        ///	FROM
        ///	      ProtocolSolution.
        /// </summary>
        internal static string dbo_ProtocolSolutionSet_Table {
            get {
                return ResourceManager.GetString("dbo_ProtocolSolutionSet_Table", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SELECT Id
        ///	      ,Name
        ///	FROM PunishmentAbolitionReason.
        /// </summary>
        internal static string dbo_PunishmentAbolitionReasonSet_Table {
            get {
                return ResourceManager.GetString("dbo_PunishmentAbolitionReasonSet_Table", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SELECT Id,
        ///	       Name
        ///	FROM
        ///	      PunishmentType.
        /// </summary>
        internal static string dbo_PunishmentTypeSet_Table {
            get {
                return ResourceManager.GetString("dbo_PunishmentTypeSet_Table", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SELECT Id,
        ///	       Name
        ///	FROM TypePerson.
        /// </summary>
        internal static string dbo_TypePersonSet_Table {
            get {
                return ResourceManager.GetString("dbo_TypePersonSet_Table", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на select* from ViolationTemplate.
        /// </summary>
        internal static string dbo_ViolationTemplateSet_Table {
            get {
                return ResourceManager.GetString("dbo_ViolationTemplateSet_Table", resourceCulture);
            }
        }
    }
}
