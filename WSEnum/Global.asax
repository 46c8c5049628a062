<%@ Application Language="C#" Inherits="WSEnum.Global" %>
