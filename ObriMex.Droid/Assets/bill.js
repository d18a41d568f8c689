var hidden = document.querySelectorAll('header, footer, nav, .header, .footer, #header, #footer, .breadcrumb');
for (var i = 0; i < hidden.length; i++) {
    hidden[i].style.display = 'none';
}
document.body.style.margin = '0';
