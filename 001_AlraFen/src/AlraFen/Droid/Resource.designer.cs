#pragma warning disable 1591

namespace AlraFen.Droid {
    
    
    /// <summary>
    ///  Contenedor de todos los recursos en el módulo Xamarin.
    ///  
    ///  AVISO: Este archivo de clase Resource se generará de nuevo automáticamente.
    ///  Debe tener cuidado de no modificarlo manualmente.
    ///  
    ///  Para añadir recursos, arrástrelos al directorio de recursos de tu proyecto y
    ///  compila el proyecto de nuevo. Esto actualizará este archivo.
    ///  
    ///  Del mismo modo, para eliminar recursos, bórralos del directorio de recursos
    ///  de tu proyecto y compila de nuevo el proyecto. No es necesario editar este archivo
    ///  directamente.
    ///  
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.2.120")]
    public partial class Resource {
        static Resource() {
            Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
        
    }
}
#pragma warning restore 1591
