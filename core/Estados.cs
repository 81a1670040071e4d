/*
 * Two state lists, one for buttons and one for guide screens; their members take values from zero
 * in declaration order.
 */
namespace Solribex.Maquina.Controladores.Guide.Core.Estados
{
    public enum EstadosDoBotao
    {
        Normal,
        Atencao,
        Desabilitado,
        Erro,
        Pressionado
    }
}

namespace Solribex.Maquina.Controladores.Guide.Core.EnumTelas
{
    public enum EnumEstadosGuide
    {
        EstadoNormal,
        Desabilitado,
        Habilitado,
        Novo
    }
}
